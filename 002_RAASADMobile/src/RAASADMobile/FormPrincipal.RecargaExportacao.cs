/*
 * Refreshes the connected device's SQLite database from the desktop databases, exports attendances
 * to text files, and builds the establishment tree. recarregarCompetencia drives the refresh in
 * order: it rewrites info_aparelho, reloads the linked users (stopping when there are none), moves
 * status rows to 3, copies each SIGTAP and SGAS lookup table, and then recharges the device.
 * Export goes either through saveTxtOne_FileOk, which calls exportarAtendimento for each selected
 * row and writes one ASCII file, or through the ExportarArquivoInformacoes dialog for everything.
 * exportarAtendimento marks each exported instance as exported. Most text values are put into SQL
 * literals through escaparSql. The tree helpers add nodes under the first root or its last child,
 * and each calls Update so the form repaints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data;
using RAASADMobile.Module;
using System.Net.NetworkInformation;
using System.IO;
using RAASADMobile.Objects;
using RAASADMobile.Properties;
using RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util;
using RAASADMobile.PortableDevice;
using RAASADMobile.br.gov.torrolor.questionarios.raasadmob;
using ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db;
using System.Globalization;
using System.Text.RegularExpressions;

namespace RAASADMobile
{
    public partial class FormPrincipal : Form
    {
        //escapa aspas simples para uso em literais SQL
        private static string escaparSql(string valor)
        {
            // Doubles each single quote so a value stays inside its SQL literal; for example,
            // O'Neil becomes O''Neil. A null result concatenates as an empty string, so the
            // literal becomes ''.
            return valor == null ? null : valor.Replace("'", "''");
        }

        /// <summary>
        /// Copies a patient's registration fields into every stored form instance for that patient.
        /// Instances are found by component 32 holding the given cns, and each parameter then
        /// overwrites the value of one fixed componente_id. The database argument chooses where the
        /// lookup reads from and is passed to every update.
        /// </summary>
        private static void updateValoresPaciente(string cns, string nome, string dtNascimento, string nacionalidade, string racaCor,
            string etnia, string nomeMae, string nomeResponsavel, string munResidencia, string uf, string codIbge, string cep,
            string endereco, string complemento, string telCel, string telFixo, string sexo, int database)
        {
            string sqlInstancia = "select instancia_id from valor where valor = '"+escaparSql(cns)+"' and componente_id = 32";
            System.Data.DataTable instanciasIds = null;

            if (database == CreateConnectionEnum.DATABASE_SQLITE)
            {
                // SQLite is read through executeSQLiteResult; any other database value reads the
                // desktop SQL CE cache instead.
                instanciasIds = ModuleConnect.executeSQLiteResult(sqlInstancia, CreateConnectionEnum.DATABASE_SQLITE, null);
            }
            else
            {
                instanciasIds = ModuleConnect.ReadSQLCEDataTable(sqlInstancia, ModuleConnect.CACHE_DESKTOP);
            }

            // With no matching instance nothing is written. Otherwise each instance receives 16
            // separate updates, one per field.
            for (int w = 0; w < instanciasIds.Rows.Count; w++)
            {
                string instanciaId = instanciasIds.Rows[w]["instancia_id"].ToString();
                string sqlUpdate = "update valor set valor = '" + escaparSql(nome) + "' where instancia_id = " + instanciaId + " and componente_id = 35";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);

                sqlUpdate = "update valor set valor = '" + escaparSql(dtNascimento) + "' where instancia_id = " + instanciaId + " and componente_id = 29";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);

                sqlUpdate = "update valor set valor = '" + escaparSql(nacionalidade) + "' where instancia_id = " + instanciaId + " and componente_id = 28";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);

                sqlUpdate = "update valor set valor = '" + escaparSql(racaCor) + "' where instancia_id = " + instanciaId + " and componente_id = 27";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);

                sqlUpdate = "update valor set valor = '" + escaparSql(etnia) + "' where instancia_id = " + instanciaId + " and componente_id = 38";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);

                sqlUpdate = "update valor set valor = '" + escaparSql(nomeMae) + "' where instancia_id = " + instanciaId + " and componente_id = 39";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);

                sqlUpdate = "update valor set valor = '" + escaparSql(nomeResponsavel) + "' where instancia_id = " + instanciaId + " and componente_id = 31";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);

                sqlUpdate = "update valor set valor = '" + escaparSql(munResidencia) + "' where instancia_id = " + instanciaId + " and componente_id = 36";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);

                sqlUpdate = "update valor set valor = '" + escaparSql(uf) + "' where instancia_id = " + instanciaId + " and componente_id = 37";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);

                sqlUpdate = "update valor set valor = '" + escaparSql(codIbge) + "' where instancia_id = " + instanciaId + " and componente_id = 26";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);

                sqlUpdate = "update valor set valor = '" + escaparSql(cep) + "' where instancia_id = " + instanciaId + " and componente_id = 40";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);

                sqlUpdate = "update valor set valor = '" + escaparSql(endereco) + "' where instancia_id = " + instanciaId + " and componente_id = 34";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);

                sqlUpdate = "update valor set valor = '" + escaparSql(complemento) + "' where instancia_id = " + instanciaId + " and componente_id = 25";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);

                sqlUpdate = "update valor set valor = '" + escaparSql(telCel) + "' where instancia_id = " + instanciaId + " and componente_id = 33";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);

                sqlUpdate = "update valor set valor = '" + escaparSql(telFixo) + "' where instancia_id = " + instanciaId + " and componente_id = 30";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);

                // Sex is matched by container_id 8 rather than by a component, so every value of
                // that container in the instance is overwritten.
                sqlUpdate = "update valor set valor = '" + escaparSql(sexo) + "' where instancia_id = " + instanciaId + " and container_id = 8";
                ModuleConnect.InsertOrUpdate(sqlUpdate, database);
            }
        }

        /// <summary>
        /// Builds a Paciente from a patient row. Several column names differ from the property
        /// names (raca_cor to raca, cd_ibge_municipio to codIBGE, nu_prontuario to prontuario,
        /// id_equipe to coEquipe), and DBNull cells turn into empty strings through ToString.
        /// </summary>
        public static Paciente recuperaPaciente(DataRow row)
        {
            Paciente paciente = new Paciente();
            paciente.cns = row["cns"].ToString();
            paciente.nome = row["nome"].ToString();
            paciente.data_nascimento = row["data_nascimento"].ToString();
            paciente.nacionalidade = row["nacionalidade"].ToString();
            paciente.raca = row["raca_cor"].ToString();
            paciente.etnia = row["etnia"].ToString();
            paciente.nome_mae = row["nome_mae"].ToString();
            paciente.nome_responsavel = row["nome_responsavel"].ToString();
            paciente.municipio = row["municipio_residencia"].ToString();
            paciente.uf = row["uf"].ToString();
            paciente.codIBGE = row["cd_ibge_municipio"].ToString();
            paciente.cep = row["cep"].ToString();
            paciente.endereco = row["endereco"].ToString();
            paciente.complemento = row["complemento"].ToString();
            paciente.tel_celular = row["tel_celular"].ToString();
            paciente.tel_contato = row["tel_contato"].ToString();
            paciente.sexo = row["sexo"].ToString();
            paciente.prontuario = row["nu_prontuario"].ToString();
            paciente.cnes = row["cnes"].ToString();
            paciente.coEquipe = row["id_equipe"].ToString();
            paciente.dhAlteracao = DateTime.MinValue;
            // A null, DBNull or blank timestamp leaves dhAlteracao at DateTime.MinValue. Otherwise
            // the text must follow "yyyyMMdd HH:mm:ss", the same format
            // recarregarMobileUsuariosVinculados writes, or ParseExact throws.
            if (row["dh_atualizacao"] != null && !(row["dh_atualizacao"] is DBNull) && row["dh_atualizacao"].ToString().Trim().Length > 0)
            {
                paciente.dhAlteracao = DateTime.ParseExact(row["dh_atualizacao"].ToString(), "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return paciente;
        }

        /// <summary>
        /// Current date and time in the current culture's default text format.
        /// </summary>
        private string getDate()
        {
            DateTime now = DateTime.Now;
            string dat = now.ToString();
            return dat;
        }

        /// <summary>
        /// Strips slashes, colons and spaces from the culture-formatted time, so the result depends
        /// on the machine's culture. Under a dd/MM/yyyy HH:mm:ss culture it is 14 digits in the
        /// form ddMMyyyyHHmmss. Separators such as dots, dashes or an AM/PM marker are kept.
        /// </summary>
        private string getDateNowClean()
        {
            DateTime now = DateTime.Now;
            string dat = now.ToString();
            dat = Regex.Replace(dat, "/", "");
            dat = Regex.Replace(dat, ":", "");
            dat = Regex.Replace(dat, " ", "");

            return dat;
        }

        private string getDateMobile()
        {
            DateTime now = DateTime.Now;
            // "s" is the sortable yyyy-MM-ddTHH:mm:ss pattern, which does not depend on culture.
            // Replacing the T gives yyyy-MM-dd HH:mm:ss.
            string dat = now.ToString("s");
            dat = Regex.Replace(dat, "T", " "); ;
            return dat;
        }

        //botao que atualiza os botoes de linha de exportacao
        private void btnRecarregar_Click(object sender, EventArgs e)
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // The dialog gets the active device serial and a reference back to this form before it
            // opens. The wait cursor is restored only after the modal dialog closes.
            RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util.SubirInformacoes subirInformacoes = new RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util.SubirInformacoes();
            subirInformacoes.setSerialMobile(FormPrincipal.SERIAL_DEVICE_ATIVO);
            subirInformacoes.setFormPrincipal(this);
            subirInformacoes.ShowDialog(this);

            Cursor.Current = current;
        }

        /// <summary>
        /// Offers to install the current mobile app version on the device. A missing version file
        /// counts as outdated, and the short-circuit skips reading the version in that case.
        /// Returns true whenever the user accepted the update, whether the copy succeeded or not,
        /// and false when the versions match or the user declines.
        /// </summary>
        public static bool subirVersaoNovaMobile(bool alterarBanco)
        {
            bool mostrarMensagemAdicionais = false;
            PortableSincronize sinc = new PortableSincronize();

            // recupera info sobre versão do Mobile
            if (!sinc.verificaExistenciaArquivoVersao()
                || sinc.getVersaoAplicacaoMobile() != Resources.versao_sist_mobile)
            {
                DialogResult dRes = MessageBox.Show("Existe uma nova versão da aplicação para o dispositivo móvel. \r\nDeseja atualizá-la?", "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dRes == DialogResult.Yes)
                {
                    if (alterarBanco)
                    {
                        Dictionary<string, Object> values = new Dictionary<string, Object>();
                        values.Add("estrutura", System.Text.Encoding.UTF8.GetBytes(Resources.xml_container));
                        // The condition "1 = 1" matches every row, so each container's estrutura
                        // is replaced with the UTF-8 bytes of xml_container.
                        ModuleConnect.Update("container", values, "1 = 1", CreateConnectionEnum.DATABASE_SQLITE, null);
                    }

                    ConsolidaAtendimentosProgress cAtendProg = new ConsolidaAtendimentosProgress();
                    bool latLong = cAtendProg.inserirLatitudeLongitudeLinhasFaltantes();
                    if (latLong)
                    {
                        MessageBox.Show("Houve uma mudança na estrutura do banco de dados. É necessário \"Subir Informações\" na aba \"Gestão da Importação\".");
                    }

                    // The new version is recorded before the files are copied. The failure branch
                    // removes the file again so the next check offers the update once more.
                    sinc.setVersaoAplicacaoMobile(Resources.versao_sist_mobile);

                    PortableRecharge carregar = new PortableRecharge();
                    bool erroCapturado = carregar.copiaArquivosConfigExecMobile();
                    // A true result from copiaArquivosConfigExecMobile leads to the success
                    // message; false leads to the error branch.
                    if (erroCapturado)
                    {
                        MessageBox.Show("Dispositivo atualizado com sucesso");
                        mostrarMensagemAdicionais = true;
                    }
                    else
                    {
                        sinc.removeArquivoVersao();
                        MessageBox.Show("Erro ao subir nova versão. Favor fechar o RAASAD_Mob no dispositivo.");
                        mostrarMensagemAdicionais = true;
                    }
                }
            }

            return mostrarMensagemAdicionais;
        }

        /// <summary>
        /// Reloads the device's data for the current period. It does nothing while
        /// SERIAL_DEVICE_ATIVO is null, and it stops after the user step when no users are linked,
        /// leaving status and lookup tables as they were.
        /// </summary>
        public void recarregarCompetencia()
        {
            if (SERIAL_DEVICE_ATIVO != null)
            {
                recarregaInfoAparelho();

                bool temUsuarios = recarregarMobileUsuariosVinculados(SERIAL_DEVICE_ATIVO);
                if (!temUsuarios)
                {
                    return;
                }

                // Status ids 1 and 2 both become 3, and other ids are left alone. The lookup
                // tables and the recharge run only when this update reports success.
                string atualizaStatus = "UPDATE status SET id_status=3 WHERE id_status=1 or id_status=2";
                if (ModuleConnect.executeSQLiteInsert(atualizaStatus, CreateConnectionEnum.DATABASE_SQLITE, null))
                {
                    PortableRecharge recarregar = new PortableRecharge();

                    // leva as tabelas de consulta do SIGTAP e do SGAS que o programa de campo lê
                    preencheTabelaSigtap(ModuleConnect.DB_TABLE_SIGTAP_CID, ModuleConnect.COLS_TABLE_SIGTAP_CID);
                    // Each call empties the SQLite table and refills it from the desktop cache, so
                    // a table that is empty on the desktop ends up empty on the device too.
                    preencheTabelaSigtap(ModuleConnect.DB_TABLE_SIGTAP_OCUPACAO, ModuleConnect.COLS_TABLE_SIGTAP_OCUPACAO);
                    preencheTabelaSigtap(ModuleConnect.DB_TABLE_SIGTAP_PROCEDIMENTO, ModuleConnect.COLS_TABLE_SIGTAP_PROCEDIMENTO);
                    preencheTabelaSigtap(ModuleConnect.DB_TABLE_SIGTAP_PROCEDIMENTO_RAASAD, ModuleConnect.COLS_TABLE_PROCEDIMENTO_RAASAD);
                    preencheTabelaSigtap(DBHelper.DB_TABLE_PROCEDIMENTO_CID, DBHelper.COLS_TABLE_PROCEDIMENTO_CID);
                    preencheTabelaSigtap(ModuleConnect.DB_TABLE_SIGTAP_SERVICO, ModuleConnect.COLS_TABLE_SIGTAP_SERVICO);
                    preencheTabelaSigtap(ModuleConnect.DB_TABLE_SERVICO_CLASSIFICACAO, ModuleConnect.COLS_TABLE_SERVICO_CLASSIFICACAO);
                    preencheTabelaSigtap(ModuleConnect.DB_TABLE_SGAS_NACIONALIDADE, ModuleConnect.COLS_TABLE_SGAS_NACIONALIDADE);
                    preencheTabelaSigtap(ModuleConnect.DB_TABLE_SGAS_TRIBO_INDIGENA, ModuleConnect.COLS_TABLE_SGAS_TRIBO_INDIGENA);

                    // recarrega banco
                    recarregar.rechargeDevice(RECHARGE_NEW);
                }
            }
        }

        /// <summary>
        /// Rewrites info_aparelho from the desktop registration, following device, then
        /// establishment (cnes_pai), then team (id_equipe). Each lookup reads Rows[0], so the
        /// device, its establishment and its team must all exist, or an IndexOutOfRangeException is
        /// thrown. Returns the establishment code.
        /// </summary>
        public static string recarregaInfoAparelho()
        {
            //busco todas as informacoes do dispositivo lancadas anteriormente na mesa
            string sqlDevice = "SELECT * FROM mob_dispositivo WHERE serial_equip = '" + escaparSql(SERIAL_DEVICE_ATIVO) + "'";
            System.Data.DataTable equip = ModuleConnect.ReadSQLCEDataTable(sqlDevice, ModuleConnect.LOCAL_DATABASE);

            string cnesFilho = equip.Rows[0]["cnes_pai"].ToString();
            string coEquipe = equip.Rows[0]["id_equipe"].ToString();

            //buco informacoes referentes ao estabelecimento ao qual eh lotado esse device
            string cnes = "SELECT * FROM mob_cnes WHERE num_cnes = '" + escaparSql(cnesFilho) + "'";
            System.Data.DataTable estabelecimento = new System.Data.DataTable();
            estabelecimento = ModuleConnect.ReadSQLCEDataTable(cnes, ModuleConnect.LOCAL_DATABASE);

            string descricaoEstabelecimento = estabelecimento.Rows[0]["descricao_cnes"].ToString();
            string codIBGE = estabelecimento.Rows[0]["co_ibge"].ToString();
            string codUF = estabelecimento.Rows[0]["uf"].ToString();
            string nomMunicipio = estabelecimento.Rows[0]["municipio"].ToString();

            //busca informacoes sobre a equipe a qual este device fez dowload
            string equipe = "SELECT * FROM mob_equipe WHERE id_equipe = " + coEquipe;
            System.Data.DataTable equipeTable = new System.Data.DataTable();
            equipeTable = ModuleConnect.ReadSQLCEDataTable(equipe, ModuleConnect.LOCAL_DATABASE);

            string nomeEquipe = equipeTable.Rows[0]["nome_equipe"].ToString();
            string nuIne = equipeTable.Rows[0]["co_equipe"].ToString();
            string tipoEquipe = equipeTable.Rows[0]["tipo_equipe"].ToString();
            string subtipoEquipe = "113";
            // EMAD and EMAP are replaced by their constants; any other team type is kept as read.
            if (tipoEquipe == "EMAD") tipoEquipe = TIPO_EQUIPE_EMAD;
            if (tipoEquipe == "EMAP") tipoEquipe = TIPO_EQUIPE_EMAP;

            //limpa registro para rec
            string limpaTabela = "DELETE FROM info_aparelho";
            // The table is emptied first so the insert leaves exactly one row.
            ModuleConnect.executeSQLiteInsert(limpaTabela, CreateConnectionEnum.DATABASE_SQLITE, null);

            //junta as informacoes organizadas em um insert query
            DateTime now = DateTime.Now;
            // The period is the current year and month as six digits, formatted with the invariant
            // culture so the digits are always Gregorian.
            string compt = now.ToString("yyyyMM", CultureInfo.InvariantCulture);

            //insiro informacoes na tabela
            string infoAparelho = @"INSERT INTO info_aparelho(cnes,competencia,estabelecimento,tipo_equipe,
                                                                                subtipo_equipe,equipe,co_equipe,serial,cod_ibge,municipio,uf) 
                                                            VALUES('" + escaparSql(cnesFilho) + "','" + compt +
                        "','" + escaparSql(descricaoEstabelecimento) + "','" + subtipoEquipe + "','" +
                        escaparSql(tipoEquipe) + "','" + escaparSql(nomeEquipe) + "','" + escaparSql(nuIne) +
                        "','" + escaparSql(SERIAL_DEVICE_ATIVO) + "','" + escaparSql(codIBGE) + "','" +
                        escaparSql(nomMunicipio) + "','" + escaparSql(codUF) + "')";
            ModuleConnect.executeSQLiteInsert(infoAparelho, CreateConnectionEnum.DATABASE_SQLITE, null);

            return cnesFilho;
        }

        /// <summary>
        /// Copies the users linked to the device into its usuario table. With none linked, it shows
        /// a message and returns false before touching any device table. Otherwise usuario and
        /// user_container are emptied and rebuilt, so users unlinked on the desktop disappear from
        /// the device.
        /// </summary>
        public static bool recarregarMobileUsuariosVinculados(string serialEquipamento)
        {
            //recarrega a informacao do usuario -> ESTE PASSO É NECESSARIO PARA A CONTINUACAO DO CADASTRO DE PACIENTES
            string sqlUsers = @"SELECT id,nome_completo,email,login,senha,cns,cbo 
                                FROM usuario_mobile_vinculado as umv INNER JOIN usuario_mobile as um 
                                ON umv.id_user_mobile = um.id
                                WHERE serial_equip = '" + escaparSql(serialEquipamento) + "' ORDER BY nome_completo";
            System.Data.DataTable paraUsuario = new System.Data.DataTable();
            paraUsuario = ModuleConnect.ReadSQLCEDataTable(sqlUsers, ModuleConnect.LOCAL_DATABASE);

            if (paraUsuario.Rows.Count == 0)
            {
                MessageBox.Show("Não existem usuários vinculados ao dispositivo conectado. Favor cadastrar um usuário para o dispositivo.");
                return false;
            }

            string limpaTabela = "DELETE FROM usuario";
            ModuleConnect.executeSQLiteInsert(limpaTabela, CreateConnectionEnum.DATABASE_SQLITE, null);

            limpaTabela = "DELETE FROM user_container";
            ModuleConnect.executeSQLiteInsert(limpaTabela, CreateConnectionEnum.DATABASE_SQLITE, null);

            for (int w = 0; w < paraUsuario.Rows.Count; w++)
            {
                // The id is converted with Convert.ToInt32 and kept, so device user ids match the
                // desktop ids. A non-numeric value throws.
                int idUsuario = Convert.ToInt32(paraUsuario.Rows[w]["id"].ToString());
                string login = paraUsuario.Rows[w]["login"].ToString();
                string senha = paraUsuario.Rows[w]["senha"].ToString();
                DateTime now = DateTime.Now;
                // Written as yyyyMMdd HH:mm:ss with the invariant culture, the format
                // recuperaPaciente parses back.
                string dat = now.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                string cns = paraUsuario.Rows[w]["cns"].ToString();
                string data_nascimento = null;
                string cbo = paraUsuario.Rows[w]["cbo"].ToString();
                // data_nascimento is null, so it concatenates as an empty literal ''.
                string query = @"INSERT INTO usuario(id,login,senha,dh_atualizacao,cns,data_nascimento,cbo)
                                                    VALUES(" + idUsuario + ",'" + escaparSql(login) + "','" + escaparSql(senha) + "','" + dat + "','" + escaparSql(cns)
                                                    + "','" + data_nascimento + "','" + escaparSql(cbo) + "')";

                ModuleConnect.executeSQLiteInsert(query, CreateConnectionEnum.DATABASE_SQLITE, null);

                // Every user is linked to container 1 only.
                string query2 = "INSERT INTO user_container(id_usuario,id_container)VALUES(" + idUsuario + ",1)";
                ModuleConnect.executeSQLiteInsert(query2, CreateConnectionEnum.DATABASE_SQLITE, null);
            }

            return true;
        }

        /// <summary>
        /// Replaces the device's form containers with the desktop ones after removing closed
        /// instances. The SQLite table is cleared only when the desktop has rows, so an empty
        /// desktop table leaves the device rows in place.
        /// </summary>
        public static void recarregarContaineresFormularios(string cnes)
        {
            excluirInstanciasFechadas();

            //carrega as informacoes dos formularios existentes no mobile
            string sqlContainers = "select * from container";
            System.Data.DataTable containers = ModuleConnect.ReadSQLCEDataTable(sqlContainers, ModuleConnect.CACHE_DESKTOP);

            if (containers.Rows.Count > 0)
            {
                ModuleConnect.ClearSQLiteTable("container", CreateConnectionEnum.DATABASE_SQLITE);
            }
            for (int w = 0; w < containers.Rows.Count; w++)
            {
                int index = 0;
                Dictionary<string, Object> values = new Dictionary<string, Object>();
                try
                {
                    // Columns are read by position. Column 0 is skipped, columns 1 to 7 fill
                    // titulo through container_id, column 8 is skipped, and column 9 fills hidden.
                    // estrutura always comes from xml_container instead of the desktop row.
                    index++;
                    values.Add("titulo", containers.Rows[w][index++].ToString());
                    values.Add("obrigatorio", containers.Rows[w][index++].ToString());
                    values.Add("tipo", containers.Rows[w][index++].ToString());
                    values.Add("descricao", containers.Rows[w][index++].ToString());
                    values.Add("ordem", containers.Rows[w][index++].ToString());
                    values.Add("repetivel", containers.Rows[w][index++].ToString());
                    values.Add("container_id", containers.Rows[w][index++].ToString());
                    values.Add("estrutura", System.Text.Encoding.UTF8.GetBytes(Resources.xml_container));
                    index++;
                    values.Add("hidden", containers.Rows[w][index++].ToString());

                    ModuleConnect.Insert("container", values, CreateConnectionEnum.DATABASE_SQLITE, null);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Erro ao carregar banco: " + e.Message);
                }
            }
        } //Fim do método recarregarContaineresFormularios(string cnes)


        /// <summary>
        /// Deletes each instance that has a container 5 value other than 'Permanência', with all of
        /// its values. Each command text also holds a delete of the whole container table, so the
        /// table is emptied whenever at least one instance matches, and
        /// recarregarContaineresFormularios refills it afterwards.
        /// </summary>
        private static void excluirInstanciasFechadas()
        {
            string sqlInstanciasFechadas = @"select inst.id from instancia inst 
                                            where inst.[id] in (select vlr.instancia_id from valor vlr
                                            where vlr.[instancia_id] = inst.[id] and vlr.[container_id] = 5
                                            and vlr.valor <> 'Permanência')";
            System.Data.DataTable instanciasFechadas = ModuleConnect.executeSQLiteResult(sqlInstanciasFechadas, CreateConnectionEnum.DATABASE_SQLITE, null);

            for (int w = 0; w < instanciasFechadas.Rows.Count; w++)
            {
                string instanciaId = instanciasFechadas.Rows[w][0].ToString();
                string sqlDeleteInstanciasContainers = "DELETE FROM valor where instancia_id = "+instanciaId+"; DELETE FROM instancia where id = "+instanciaId+"; delete from container;";
                ModuleConnect.executeSQLiteInsert(sqlDeleteInstanciasContainers, CreateConnectionEnum.DATABASE_SQLITE, null);
            }
        }

        //metodo para carregar a tabela sigtap no sqlite
        private void preencheTabelaSigtap(string nomeTabela, string[] colunas)
        {
            string sql = "select * from " + nomeTabela;
            System.Data.DataTable tabela = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.CACHE_DESKTOP);
            ModuleConnect.ClearSQLiteTable(nomeTabela, CreateConnectionEnum.DATABASE_SQLITE);

            for (int w = 0; w < tabela.Rows.Count; w++)
            {
                Dictionary<string, Object> values = new Dictionary<string, object>();

                for (int i = 0; i < colunas.Length; i++)
                {
                    values.Add(colunas[i], tabela.Rows[w][i]);
                }

                ModuleConnect.Insert(nomeTabela, values, CreateConnectionEnum.DATABASE_SQLITE, null);
            }//fim do for de salva do componente
        }

        /// <summary>
        /// Deletes the mobile user whose id is in cell 0 of the first selected row, then reloads
        /// the grid.
        /// </summary>
        private void btnExcUserMob_Click(object sender, EventArgs e)
        {
            if (listaMobileUsers.SelectedRows.Count >= 1)
            {
                int id = 0;

                DataGridViewRow row = listaMobileUsers.SelectedRows[0];

                id = Convert.ToInt32(row.Cells[0].Value.ToString());

                string usertToDelete = "DELETE FROM usuario_mobile WHERE id=" + id;
                ModuleConnect.DeleteSQLCE(usertToDelete, ModuleConnect.LOCAL_DATABASE);

                buscarMobileUsers(); //chamo o metodo que recarrega a grid com os usuarios da mesa

            }
            else
            {
                MessageBox.Show("Não existe nenhum usuário para excluir.");
            }
        }

        /// <summary>
        /// Deletes the selected attendance's instance row and its values from the local database,
        /// using the id in cell 0, then refreshes the home counters and the export grid.
        /// </summary>
        private void btnExcluirArquivoLocal_Click(object sender, EventArgs e)
        {
            if (listaDadosExportar.SelectedRows.Count >= 1)
            {
                DialogResult dRes = MessageBox.Show(this, "Deseja realmente remover o atendimento?", "Remoção de atendimento", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dRes == DialogResult.Yes)
                {
                    Cursor current = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;

                    String idInstance = listaDadosExportar.SelectedRows[0].Cells[0].Value.ToString(); ;

                    string sqlFormValor = "DELETE FROM form_instancia WHERE id = " + idInstance;
                    ModuleConnect.DeleteSQLCE(sqlFormValor, ModuleConnect.LOCAL_DATABASE);

                    sqlFormValor = "DELETE FROM form_valor WHERE instancia_id = " + idInstance;
                    ModuleConnect.DeleteSQLCE(sqlFormValor, ModuleConnect.LOCAL_DATABASE);

                    //Modificar das quantidades da pag inicial
                    atualizarQuantidadeAparelhos();
                    atualizarQuantidadeQuestionarios();

                    buscarArquivosExportar(); //recarrega lista exportacao

                    Cursor.Current = current;
                }
            }
            else
            {
                MessageBox.Show("Não existem registros selecionados a serem excluídos.");
            }
        }

        //botao para exportar todos os dados do sistema
        private void btnExportarAll_Click(object sender, EventArgs e)
        {
            // Only proposes a timestamped file name in yyyyMMdd-HHmm form. The export itself runs
            // in saveTxtExportado_FileOk once the user confirms a path.
            saveTxtExportado.FileName = "AAExportacaoAtendimentos_" + DateTime.Now.ToString("yyyyMMdd-HHmm", CultureInfo.InvariantCulture) + ".txt";

            saveTxtExportado.ShowDialog();
        }

        //botao para exportar os dados de uma linha presente no grid
        private void btnExportarOne_Click(object sender, EventArgs e)
        {
            if (listaDadosExportar.SelectedRows.Count < 1)
            {
                //informa que nao foram selecionadas linhas para exportacao
                MessageBox.Show("Não foram selecionados registros a serem exportados.");
            }
            else
            {
                int id = 0;

                DataGridViewRow row = listaDadosExportar.SelectedRows[0];
                id = Convert.ToInt32(row.Cells[0].Value.ToString());

                DataTable instanceFormulario = new DataTable();
                string sqlForInstance2 = "select * from form_instancia where id = " + id;
                instanceFormulario = ModuleConnect.ReadSQLCEDataTable(sqlForInstance2, ModuleConnect.LOCAL_DATABASE);

                if (instanceFormulario.Rows.Count > 0)
                {
                    // A status of 1 or more counts as concluded. A lower status shows a message,
                    // and an id with no instance row shows nothing.
                    if (Convert.ToInt32(instanceFormulario.Rows[0]["status"]) >= 1)
                    {
                        //busca o nome do arquivo
                        saveTxtOne.FileName = "AAExportacaoAtendimentos_" + DateTime.Now.ToString("yyyyMMdd-HHmm", CultureInfo.InvariantCulture) + ".txt";
                        saveTxtOne.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show(this, "O formulário selecionado ainda não está concluído.", "Não é possível exportar");
                    }
                }
            }
        } //botao de exportacao de uma linha

        /// <summary>
        /// Exports every selected row into one file. The header is added only before the first
        /// attendance (k == 0), so the file holds one header followed by each attendance's lines.
        /// </summary>
        private void saveTxtOne_FileOk(object sender, CancelEventArgs e)
        {
            int id = 0;
            // Create an array representing the lines to write to the file.
            IList<string> lines = new List<string>();

            for (int k = 0; k < listaDadosExportar.SelectedRows.Count; k++)
            {
                DataGridViewRow rowG = listaDadosExportar.SelectedRows[k];
                id = Convert.ToInt32(rowG.Cells[0].Value.ToString());

                exportarAtendimento(id, k == 0, lines);
            }

            // WriteAllLines replaces any existing file. Encoding.ASCII turns each non-ASCII
            // character into '?', so accented letters such as ã come out as '?'.
            System.IO.File.WriteAllLines(saveTxtOne.FileName, lines.ToArray(), Encoding.ASCII);

            //recarrega a lista
            buscarArquivosExportar();
        } //botao salvar, apenas uma linha focada

        //acrescenta às linhas as de um atendimento (com o cabeçalho antes, se pedido) e o marca como exportado
        public void exportarAtendimento(int id, bool cabecalho, IList<string> lines)
        {
            // The instance row must exist, since Rows[0] is read for the period.
            DataTable entityFormulario = new DataTable();
            string sqlForInstance = "select * from form_instancia where id = " + id;
            entityFormulario = ModuleConnect.ReadSQLCEDataTable(sqlForInstance, ModuleConnect.LOCAL_DATABASE);

            string competencia = entityFormulario.Rows[0]["competencia"].ToString();

            //busca os dados desta linha
            string sqlGetFields = "SELECT * FROM form_valor WHERE instancia_id = " + id + " ORDER BY linha, componente_id";
            entityFormulario = ModuleConnect.ReadSQLCEDataTable(sqlGetFields, ModuleConnect.LOCAL_DATABASE);

            Paciente paciente = new Paciente();
            paciente.competenciaExportacao = competencia;
            paciente.caraterAtendimento = "  ";

            for (int w = 0; w < entityFormulario.Rows.Count; w++)
            {
                // DBNull ids and line numbers become 0. A componente_id of 0 sends the value to
                // strContainer as container-level data instead of stringEspacometro.
                int componente_id = entityFormulario.Rows[w]["componente_id"] is DBNull ? 0 : Convert.ToInt32(entityFormulario.Rows[w]["componente_id"].ToString());
                int container_id = entityFormulario.Rows[w]["container_id"] is DBNull ? 0 : Convert.ToInt32(entityFormulario.Rows[w]["container_id"].ToString());
                string valor = entityFormulario.Rows[w]["valor"].ToString();
                int linha = entityFormulario.Rows[w]["linha"] is DBNull ? 0 : Convert.ToInt32(entityFormulario.Rows[w]["linha"].ToString());

                if (componente_id == 0)
                {
                    //string container
                    ModuleEspacometro.strContainer(container_id, valor, paciente);
                }
                else
                {
                    //são componentes do espacometro
                    ModuleEspacometro.stringEspacometro(componente_id, valor, paciente, linha);
                }
            }

            //busco o cns e os outros campos da ficha b para pessoa
            string[] arrayInfoTopExport = ModuleEspacometro.getInfoPacienteSaida(paciente);

            //monta primera linha com os headers do array
            if (cabecalho)
            {
                lines.Add(ModuleEspacometro.getHeader(id));
            }

            //faz o foreach
            for (int x = 0; x < arrayInfoTopExport.Length; x++)
            {
                lines.Add(arrayInfoTopExport[x]);
            }

            //atualiza a flag de exportacao do formulario sendo visualizado
            updateInstanciaExport(id);
        }

        private void saveTxtExportado_FileOk(object sender, CancelEventArgs e)
        {
            // The dialog receives this form and the chosen file name, and the export of all
            // attendances runs inside it.
            RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util.ExportarArquivoInformacoes exportarArquivo = new RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util.ExportarArquivoInformacoes();
            exportarArquivo.setFormPai(this);
            exportarArquivo.setNomeArquivo(saveTxtExportado.FileName);
            exportarArquivo.ShowDialog(this);
        } //botao de salvar arquivo de exportacao de todos

        //metodo chamado para atualizar o status de exportacao de uma linha
        private void updateInstanciaExport(int instanciaId)
        {
            // Sets the status to STATUS_FORMULARIO_EXPORTADO, which shows the row as exported.
            string sql = "UPDATE form_instancia SET status = " + STATUS_FORMULARIO_EXPORTADO + " WHERE id = " + instanciaId;
            ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);
        }

        //  EDIÇÃO -----------------------//

        /*
         * Limpar Nós da Árvore
         */
        public void clearNodesFromTree()
        {
            // Root nodes are removed one at a time from index 0 until the collection is empty.
            while (treeViewCNES.Nodes.Count > 0)
            {
                //Capturar nó/raiz
                TreeNode node = this.treeViewCNES.Nodes[0];
                //Remover o nó principal
                this.treeViewCNES.Nodes.Remove(node);
            }

            this.Update();
        } //Fim do limpar Nós da árvore

        //Reajustar Árvore
        public void endUpdateTree()
        {
            // EndUpdate resumes the drawing suspended by BeginUpdate. The first root is then
            // expanded, so the tree needs at least one node or Nodes[0] throws.
            treeViewCNES.EndUpdate();
            treeViewCNES.Nodes[0].Expand();

            this.Update();
        } //Fim da edição

        //Adicionar um nó a árvore principal
        public void addTreeNode(TreeNode tree)
        {
            treeViewCNES.Nodes.Add(tree);

            this.Update();
        } //Fim do adicionar os nós

        //Adicionar um nó ao último nó existente como filho
        public void addSubNode(TreeNode newNode)
        {
            // New nodes always go under the first root.
            treeViewCNES.Nodes[0].Nodes.Add(newNode);
            
            this.Update();
        }




        //Adicionar um nó ao último nó existente, ou seja, Adicionar outro nó em um nó filho
        public void addSubSubNode(TreeNode noEquipe)
        {
            // Adds under the most recently added child of the first root, so children must be
            // added before their own sub-nodes.
            treeViewCNES.Nodes[0].LastNode.Nodes.Add(noEquipe);

            this.Update();
        } //Fim de adicionar 

        //Metódo para chamar o expand
        public void expandNode(TreeNode node)
        {
            node.ExpandAll();
            this.Update();
        } //Fim do chamado ao expand

        //Adicionar um nó ao último nó existente, ou seja, Adicionar outro nó em um nó filho
        public void addSubSubSubNode(List<Object> values)
        {
            // values[0] is a child index and values[1] the node to add. For example, {2, node}
            // places node under the third child of the first root's last child.
            treeViewCNES.Nodes[0].LastNode.Nodes[(int)values[0]].Nodes.Add((TreeNode)values[1]);

            this.Update();
        } //Fim de adicionar a terceira vez

        public void addDeviceInTree(List<Object> values)
        {
            // values[0] is the parent node and values[1] the device node placed under it.
            TreeNode treeComp;

            treeComp = (TreeNode)values[0];
            TreeNode noDispositivo = (TreeNode)values[1];
            treeComp.Nodes.Add(noDispositivo);

            this.Update();
        }

        //Adicionar um nó ao último nó existente, ou seja, Adicionar outro nó em um nó filho
        public void addSubNodeGenerico(List<Object> values)
        {
            // Same contract as addDeviceInTree: values[0] is the parent and values[1] the new
            // child.
            TreeNode treeComp;

            treeComp = (TreeNode)values[0];
            TreeNode novoNo = (TreeNode)values[1];

            treeComp.Nodes.Add(novoNo); // Adiciona o nó na árvore que foi criado

            this.Update(); //Atualizar árvore
        } //Fim de adicionar nó/filho na árvore

        //Método para adicionar uma lista de imagens em uma árvore
        public void addImageList(ImageList myImageList)
        {
            // Nodes' ImageIndex values refer to positions in this list once it is set.
            treeViewCNES.ImageList = myImageList;
            this.Update();
        } //Fim do método para adicionar a lista de imagens

        //  FIM DA EDIÇÃO -----------------//
    }
}
