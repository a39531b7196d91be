/*
 * Sets up the main form's data side and synchronizes form instances from a connected mobile device
 * into the local database. On construction it reads a settings text file; when its first flag is 0
 * it copies an older database beside the executable, runs a consolidation dialog and rewrites the
 * file with both flags set to 1. On load it hooks device connect and disconnect events and fills
 * the tree, user lists, patient grid and export grid. Synchronization reads instances from the
 * mobile SQLite cache and matches each one against local data by cns, month and creation time.
 * Depending on the match it appends lines to a local instance, inserts a new instance whose values
 * are copied on a separate thread, or updates status, conclusion date and changed fields. Shared
 * fields such as SERIAL_DEVICE_ATIVO, MOBILE_STATUS and MOBILE_DB_STATUS decide which buttons and
 * messages apply.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using RAASADMobile.br.gov.torrolor.questionarios.raasadmob.util;
using RAASADMobile.Module;
using System.Reflection;
using System.Data.SqlClient;
using System.IO.Ports;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Devices;
using RAASADMobile.Properties;
using RAASADMobile.PortableDevice;
using RAASADMobile.Objects;

namespace RAASADMobile
{
    public partial class FormPrincipal : Form
    {
        #region variaveis e construtor

        bool exibirPacientesArvore = true;

        String sigtapDir = "";
        String arquivoSqlite = "";
        String arquivoSqliteMobile = "";

        /// <summary>
        /// Besides building the controls, the constructor performs the one-time migration check. It
        /// decides whether to migrate by reading ConsolidacaoAtendimentosRes.txt from the
        /// executable's folder, so a missing file only shows an error and the form still opens
        /// without migrating.
        /// </summary>
        public FormPrincipal()
        {
            InitializeComponent();

            // sr stays null when the file cannot be opened, and the null check below then skips
            // the whole migration block.
            StreamReader sr = null;
            String path = Path.GetDirectoryName(Application.ExecutablePath);
            try
            {
                Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                sr = new StreamReader(path + "\\" + "ConsolidacaoAtendimentosRes.txt");
            }
            catch
            {
                MessageBox.Show("Erro ao acesso arquivo de configuração.");
            }
            if (sr != null)
            {
                // Only the first line is parsed, as key=value split on '='. For example,
                // "realizar_consistencia=0" gives words[1] == "0" and starts the migration. The
                // second line is read and discarded.
                String res = sr.ReadLine();
                sr.ReadLine();
                char[] delimitador = { '=' };
                string[] words;
                words = res.Split(delimitador);
                if (words[1] == "0")
                {
                    // The copy result reaches the consolidation dialog through a static setter, so
                    // it has to be set before ShowDialog runs the dialog modally.
                    bool success = copiaDataBaseAntigo();
                    ConsolidaAtendimentosProgress conso = new ConsolidaAtendimentosProgress();
                    ConsolidaAtendimentosProgress.setReadingFirstTime(success);
                    conso.ShowDialog(this);
                    // The reader is closed before the same file is opened for writing. While the
                    // reader still held it open, the StreamWriter would hit a file sharing
                    // conflict.
                    sr.Close();
                    // Passing false overwrites rather than appends. Both flags become 1, so on the
                    // next start words[1] is "1" and the migration is skipped.
                    StreamWriter w = new StreamWriter(path + "\\" + "ConsolidacaoAtendimentosRes.txt", false);
                    
                    w.WriteLine("realizar_consistencia=1");
                    w.WriteLine("incluir_latitude_longitude=1");
                    w.Flush();
                    w.Close();
                }
            }
        }

        #endregion

        //INICIO MÉTODOS BÁSICOS -----------------------------------------------------------------------------------------------------
        /// <summary>
        ///  Copia banco na nova versão da ferramenta
        /// </summary>
        private bool copiaDataBaseAntigo()
        {
            // The older installation lives under Program Files. Its two database files are copied
            // to the same relative data\base paths beside the executable, overwriting any copies
            // already there. Only the presence of cachebasedb.db3 is checked, and that check
            // decides both copies. When the file is absent, restore instructions are shown and
            // false is returned.
            String sourcePath = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            sourcePath += "\\Northwind Sistemas\\RAASADMob";
            String targetPath = Path.GetDirectoryName(Application.ExecutablePath);

            String arquivo = "\\data\\base\\cachebasedb.db3";
            String arquivoBanco = "\\data\\base\\cachedb.s3db";
            String sourceFile = sourcePath + arquivo;
            String sourceFileBanco = sourcePath + arquivoBanco;
            if (File.Exists(sourceFile))
            {
                File.Copy(sourceFile, targetPath + arquivo, true);
                File.Copy(sourceFileBanco, targetPath + arquivoBanco, true);
            }
            else
            {
                MessageBox.Show(this, "Não foi possível encontrar o banco de dados da versão anterior. Por favor, entre no RAASAD versão anterior e \r\nexecute um backup (na aba Administração Mobile) e então restaure esse mesmo backup na versão mais recente (também na aba administração mobile)");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The connect and disconnect handlers are attached first so later device changes update
        /// the form. The lists and grids are then filled, and the sync, reload and link buttons
        /// start blocked. Last, a device already attached at startup is checked, which sets the
        /// connected icon and inspects its database.
        /// </summary>
        private void FormPrincipal_Load(object sender, EventArgs e)
        {
            RemoteDeviceManager manager = PortableDetect.getPortableDeviceManager();
            manager.DeviceConnected += new EventHandler<RemoteDeviceConnectEventArgs>(USBInserted);
            manager.DeviceDisconnected += new EventHandler<RemoteDeviceConnectEventArgs>(USBRemoved);
            buscarArvore();
            blockBtnSincronizar();
            blockBtnRecarregar();
            blockBtnsVincular();
            buscarMobileUsers();
            buscarAdminUsers();
            buscarPacientesCadastrados();
            buscarArquivosExportar();

            frm = this;
            PortableDetect portableDetect = new PortableDetect();
            bool detected = portableDetect.detectDevice();
            if (detected)
            {
                imgDispositivoSinc.Image = Resources.ico_device_connected;
                checkBaseMobile();
            }
        }

        private void btnAppExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

/// <summary>
/// Binds every row of usuario_mobile from the local database straight to listaMobileUsers, with no
/// filter or ordering.
/// </summary>
public void buscarMobileUsers() {
    String sql = null;
    sql = "SELECT * FROM usuario_mobile";

    //Fazendo a pesquisa no banco de dados do mobile
    listaMobileUsers.DataSource = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);
}

/// <summary>
/// Only a tree node tagged "DEVICE" lists linked users. Its Text is used as the equipment serial to
/// filter usuario_mobile_vinculado joined to usuario_mobile, ordered by full name. The link buttons
/// are enabled only when a device is also active (SERIAL_DEVICE_ATIVO not null). Any other node
/// blocks them.
/// </summary>
public void buscarSelectedUsers()
{
    if (treeViewCNES.SelectedNode.Tag.ToString() == "DEVICE")
    {
        string equipamento = treeViewCNES.SelectedNode.Text.ToString();
        string sql = "SELECT id,nome_completo,email,login,senha,cns,cbo" +
            " FROM usuario_mobile_vinculado as umv" +
            " INNER JOIN usuario_mobile as um" +
            " ON umv.id_user_mobile = um.id" +
            " WHERE serial_equip = '" + escapaAspas(equipamento) + "'" +
            " ORDER BY nome_completo";
        listaMobileUsersSelect.DataSource = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);

        if (SERIAL_DEVICE_ATIVO != null)
            unblockBtnsVincular();
    }
    else
    {            
        blockBtnsVincular();
    }         
}

    //Método responsavel por buscar os arquivos que precisam ser exportados
public void buscarArquivosExportar()
{
    DataTable dTable = new DataTable();

    // Pivots form_valor into one row per form instance by joining it six times, each copy
    // restricted to a single componente_id and aliased as a column. An instance missing any of the
    // six components drops out of the result. Only instances with status above 0 are listed,
    // sorted by the value aliased nome.
    string sql = "SELECT INST.ID AS instancia_id, \r\n" +
        "       VLR1.[valor] as cns,       \r\n" +
        "       VLR2.[valor] as nome,       \r\n" +
        "       VLR3.[valor] as prontuario,       \r\n" +
        "       VLR6.[valor] as mes_atendimento,       \r\n" +
        "       VLR4.[valor] as cid10,       \r\n" +
        "       VLR5.[valor] as dt_conclusao, \r\n" +
        "       INST.[status] as status  \r\n" +
        "FROM form_instancia INST, \r\n" +
        "     form_valor VLR1, \r\n" +
        "     form_valor VLR2, \r\n" +
        "     form_valor VLR3, \r\n" +
        "     form_valor VLR4, \r\n" +
        "     form_valor VLR5, \r\n" +
        "     form_valor VLR6  \r\n" +
        "WHERE inst.[id] = vlr1.[instancia_id] and vlr1.[componente_id] = 32 and inst.[status] > 0 \r\n" +
        "      and inst.[id] = vlr2.[instancia_id] and vlr2.[componente_id] = 35      \r\n" +
        "      and inst.[id] = vlr3.[instancia_id] and vlr3.[componente_id] = 7      \r\n" +
        "      and inst.[id] = vlr4.[instancia_id] and vlr4.[componente_id] = 6      \r\n" +
        "      and inst.[id] = vlr5.[instancia_id] and vlr5.[componente_id] = 5  \r\n" +
        "      and inst.[id] = vlr6.[instancia_id] and vlr6.[componente_id] = 3  \r\n" +
        "order by nome";

    dTable = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);

    //Limpando a lista da grid
    listaDadosExportar.Rows.Clear();

    //Verificando se o datable da pesquisa dos arquivos que precisam ser exportados está vasio
    if (dTable.Rows.Count > 0)
    {
        //Adicionando os dados (linhas) ao grid de informários a ser exportados
        for (int i = 0; i < dTable.Rows.Count; i++)
        {
            // Cells are added in the grid's column order: instance id, cns, nome, prontuario,
            // month, cid10 and conclusion date. Each value is taken as text through ToString.
            DataGridViewRow row = new DataGridViewRow();
            DataGridViewCell cellInstancia = new DataGridViewTextBoxCell();
            cellInstancia.Value = dTable.Rows[i]["instancia_id"].ToString();
            row.Cells.Add(cellInstancia);

            DataGridViewCell celulaCNS = new DataGridViewTextBoxCell();
            celulaCNS.Value = dTable.Rows[i]["cns"].ToString();
            row.Cells.Add(celulaCNS);

            DataGridViewCell celulaNome = new DataGridViewTextBoxCell();
            celulaNome.Value = dTable.Rows[i]["nome"].ToString();
            row.Cells.Add(celulaNome);

            DataGridViewCell celulaProntuario = new DataGridViewTextBoxCell();
            celulaProntuario.Value = dTable.Rows[i]["prontuario"].ToString();
            row.Cells.Add(celulaProntuario);

            DataGridViewCell celulaMes = new DataGridViewTextBoxCell();
            // The month value is stored as MM/yyyy. Prefixing "01/" lets it parse as dd/MM/yyyy,
            // and it is then shown as yyyy/MM. A non-empty value in any other layout makes
            // ParseExact throw a FormatException. An empty value leaves the cell null.
            if (dTable.Rows[i]["mes_atendimento"] != null && dTable.Rows[i]["mes_atendimento"].ToString().Trim().Length > 0)
            {
                DateTime d = DateTime.ParseExact("01/" + dTable.Rows[i]["mes_atendimento"].ToString(), "dd/MM/yyyy", CultureInfo.InvariantCulture);
                string mes = d.ToString("yyyy/MM", CultureInfo.InvariantCulture);
                celulaMes.Value = mes;
            }
            else
            {
                celulaMes.Value = null;
            }
            row.Cells.Add(celulaMes);

            DataGridViewCell celulaCid10 = new DataGridViewTextBoxCell();
            celulaCid10.Value = dTable.Rows[i]["cid10"].ToString();
            row.Cells.Add(celulaCid10);

            DataGridViewCell celulaDataConc = new DataGridViewTextBoxCell();
            celulaDataConc.Value = dTable.Rows[i]["dt_conclusao"].ToString();
            row.Cells.Add(celulaDataConc);

            // row.Tag carries the instance id as well, alongside the value in cell 0.
            row.Tag = dTable.Rows[i]["instancia_id"].ToString();
            
            listaDadosExportar.Rows.Add(row);

            //Alterando a cor do texto da linha de quando está finalizado
            if (Convert.ToInt32(dTable.Rows[i]["status"]) == STATUS_FORMULARIO_EXPORTADO)
            {
                for (int j = 1; j <= 6; j++)
                {
                    listaDadosExportar.Rows[i].Cells[j].Style.ForeColor = Color.Green;
                }
            }
        }
    }
}

    // Método que irá realizar a busca dos pacientes cadastrados no mobile
public void buscarPacientesCadastrados()
{
    // Calls the filtered overload with an empty filter, which lists every patient.
    buscarPacientesCadastrados("");
}

public void buscarPacientesCadastrados(string filtroNome)
{
    String sql = null;
    // An empty or whitespace-only filter returns all patients. Otherwise the filter becomes a
    // substring LIKE match on nome, with single quotes doubled. Patients are read from
    // CACHE_DESKTOP, unlike the other lists, which read LOCAL_DATABASE.
    if (filtroNome.Trim().Length == 0)
    {
        sql = "SELECT cns, nome, data_nascimento, sexo, cnes, tel_contato FROM info_paciente ORDER BY nome";
    }
    else
    {
        sql = "SELECT cns, nome, data_nascimento, sexo, cnes, tel_contato FROM info_paciente WHERE nome like '%" + escapaAspas(filtroNome) + "%' ORDER BY nome";
    }

    DataTable dTable = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.CACHE_DESKTOP);

    listaPacientes.Rows.Clear();

    for (int i = 0; i < dTable.Rows.Count; i++)
    {
        DataGridViewRow row = new DataGridViewRow();

        DataGridViewCell celulaCNS = new DataGridViewTextBoxCell();
        celulaCNS.Value = dTable.Rows[i]["cns"].ToString();
        row.Cells.Add(celulaCNS);

        DataGridViewCell celulaNome = new DataGridViewTextBoxCell();
        celulaNome.Value = dTable.Rows[i]["nome"].ToString();
        row.Cells.Add(celulaNome);

        DataGridViewCell celulaNascimento = new DataGridViewTextBoxCell();
        celulaNascimento.Value = dTable.Rows[i]["data_nascimento"].ToString();
        row.Cells.Add(celulaNascimento);

        DataGridViewCell celulaSexo = new DataGridViewTextBoxCell();
        celulaSexo.Value = dTable.Rows[i]["sexo"].ToString();
        row.Cells.Add(celulaSexo);

        DataGridViewCell celulaCNES = new DataGridViewTextBoxCell();
        celulaCNES.Value = dTable.Rows[i]["cnes"].ToString();
        row.Cells.Add(celulaCNES);

        DataGridViewCell celulaTelefone = new DataGridViewTextBoxCell();
        celulaTelefone.Value = dTable.Rows[i]["tel_contato"].ToString();
        row.Cells.Add(celulaTelefone);

        // row.Tag keeps the patient's cns next to the visible cells.
        row.Tag = dTable.Rows[i]["cns"].ToString();

        listaPacientes.Rows.Add(row);
    }

    // Refreshing the patient grid always rebuilds the export grid as well, so callers of either
    // overload get both refreshed.
    buscarArquivosExportar();
}

public void atualizarQuantidadeAparelhos()
{
    // Counts synchronized-file rows whose id_situacao is '3'. With GROUP BY, no matching rows
    // means no result row at all, which is why the empty case writes "0".
    String sql = "SELECT COUNT(id_situacao) as situacao_count FROM arquivos_sincronizados WHERE id_situacao = '3' GROUP BY id_situacao";
    DataTable dTable = new DataTable();
    dTable = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);

    if (dTable.Rows.Count > 0)
    {
        UpdatingLabelQtDev(dTable.Rows[0]["situacao_count"].ToString());
    }
    else
    {
        UpdatingLabelQtDev("0");
    }
}

public void atualizarQuantidadeQuestionarios()
{
    // Without GROUP BY, SUM always returns one row, holding NULL when nothing matches. NULL comes
    // back as DBNull, whose ToString is "", hence the extra empty check before falling back to
    // "0".
    String sql = "SELECT SUM(qtd_questionarios) as total_quest \r\n" +
        "FROM arquivos_sincronizados WHERE id_situacao = '3'";
    DataTable dTable = new DataTable();
    dTable = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);

    if (dTable.Rows.Count > 0 && dTable.Rows[0]["total_quest"].ToString() != "")
    {
        UpdatingLabelQtQuest(dTable.Rows[0]["total_quest"].ToString());
    }
    else
    {
        UpdatingLabelQtQuest("0");
    }
}

private void btnSincronize_Click(object sender, EventArgs e)
{
    sincronizarAparelho();
}

/// <summary>
/// With MOBILE_STATUS set, the sync dialog is given the device info, this form as parent and the
/// active serial, all before the modal ShowDialog. Otherwise a message is picked from
/// MOBILE_DB_STATUS. A status matching none of the three checked values shows nothing.
/// </summary>
private void sincronizarAparelho()
{
    if (MOBILE_STATUS)
    {
        SincronizaAtendimentos sincronizaAtendimentos = new SincronizaAtendimentos();
        sincronizaAtendimentos.setInfoAparelho();
        sincronizaAtendimentos.setFormPai(this);
        sincronizaAtendimentos.setSerialDevice(SERIAL_DEVICE_ATIVO);

        sincronizaAtendimentos.ShowDialog(this);
    }
    else {
        if (MOBILE_DB_STATUS == STATUS_DB_MOBILE_NODATA) {
            MessageBox.Show("Nenhum dispositivo conectado.");
        }
        else {
            if (MOBILE_DB_STATUS == STATUS_DB_MOBILE_ZERADO)
            {
                MessageBox.Show("Aparelho conectado com base zerada e pronto para uso.");
            }
            else {
                if (MOBILE_DB_STATUS == STATUS_DB_MOBILE_SINCRONIZADO)
                {
                    MessageBox.Show("Aparelho conectado já sincronizado anteriormente, clique em recarregar para atualizar a base de dados.");
                }
            }
        }
    }
}

        private int getQtdAtendimentosUpdate()
        {
            // Counts mobile instances that still need to reach the local database. An instance
            // counts when no local form_instancia has the same dh_criacao text. It also counts
            // when its mobile dh_alteracao is non-empty and the local one is empty or differs.
            // When several local rows share the creation text, only the first is compared. A
            // mobile instance with an empty dh_alteracao that already exists locally is never
            // counted.
            int cont = 0;

            //Obtendo todas as instâncias de questionários que estão no Mobile
            String sql = "select * from instancia";
            DataTable dtInstancias = ModuleConnect.executeSQLiteResult(sql, ModuleConnect.CACHE_MOBILE, null);

            for (int i = 0; i < dtInstancias.Rows.Count; i++)
            {
                //Buscando instância similar no servidor CACHE
                String sqlInstancia = "select * from form_instancia where dh_criacao = '" + escapaAspas(dtInstancias.Rows[i]["dh_criacao"].ToString()) + "'";
                DataTable dtInstanciaCACHE = ModuleConnect.ReadSQLCEDataTable(sqlInstancia, ModuleConnect.LOCAL_DATABASE);

                if (dtInstanciaCACHE.Rows.Count == 0)
                {
                    cont++;
                }
                else
                {
                    Object dhAlteracaoMobile = dtInstancias.Rows[i]["dh_alteracao"];
                    Object dhAlteracaoCACHE = dtInstanciaCACHE.Rows[0]["dh_alteracao"];

                    if (!(dhAlteracaoMobile is DBNull) && dhAlteracaoMobile.ToString().Trim() != "")
                    {
                        if (dhAlteracaoCACHE is DBNull || dhAlteracaoCACHE.ToString().Trim() == "" || dhAlteracaoMobile.ToString() != dhAlteracaoCACHE.ToString())
                        {
                            cont++;
                        }
                    }
                }
            }
            return cont;
        }

        private void insereLinha(DataTable dtLinha, int idx, int nuLinha, long idInstancia)
        {
            // Copies row idx of dtLinha into form_valor, replacing its linha with nuLinha and its
            // instance with idInstancia. All other columns are copied as text with quotes doubled.
            // Every value is written inside quotes, so numeric columns receive string literals.
            string sqlInsert = "INSERT INTO form_valor(valor,dh_criacao,dh_alteracao,linha,instancia_id,componente_id,container_id,container_repetivel_id,titulo_container,titulo_componente) " +
                                "VALUES('" + escapaAspas(dtLinha.Rows[idx]["valor"].ToString()) + "','" +
                                            escapaAspas(dtLinha.Rows[idx]["dh_criacao"].ToString()) + "','" +
                                            escapaAspas(dtLinha.Rows[idx]["dh_alteracao"].ToString()) + "','" +
                                            nuLinha + "','" +
                                            idInstancia + "','" +
                                            escapaAspas(dtLinha.Rows[idx]["componente_id"].ToString()) + "','" +
                                            escapaAspas(dtLinha.Rows[idx]["container_id"].ToString()) + "','" +
                                            escapaAspas(dtLinha.Rows[idx]["container_repetivel_id"].ToString()) + "','" +
                                            escapaAspas(dtLinha.Rows[idx]["titulo_container"].ToString()) + "','" +
                                            escapaAspas(dtLinha.Rows[idx]["titulo_componente"].ToString()) + "')";
            ModuleConnect.InsertOrUpdateSQLCE(sqlInsert, ModuleConnect.LOCAL_DATABASE);
        }

        private void syncInstancia()
        {
            //Obtendo informações enviadas pelo dispositivo
            string[] infoDispositivo = new string[4];
            // The positions used below are [0] co_equipe, [1] cnes, [2] competencia and [3]
            // equipamento. A null result means the device has no registration data, and the whole
            // sync is skipped with a message.
            infoDispositivo = syncGetDispositivoInfo();

            //Verifica se o dispositivo possui as informações anteriores. Se possuir as informações, realiza a sincronização
            if (infoDispositivo != null)
            {
                //Obtendo os dados de instância que serão necessiários para a pesquisa no banco local
                string sql = "SELECT a.[instancia_id] as instancia_id, a.[valor] as cns, b.[valor] as cnes, \r\n" +
                            "                        c.[dh_criacao] as dh_criacao ,c.[valor] as dt_conclusao, d.[valor] as mes_atendimento,\r\n" +
									        "       i.dh_criacao as inst_dh_criacao\r\n" +
                            "                    FROM valor a \r\n" +
                            "                    LEFT JOIN valor b ON b.[instancia_id] = a.[instancia_id]\r\n" +
                            "                    LEFT JOIN valor c ON c.[instancia_id] = a.[instancia_id] \r\n" +
                            "                    LEFT JOIN valor d on d.[instancia_id] = a.instancia_id\r\n" +
							"                    join instancia i on i.id = a.instancia_id\r\n" +
                            "                    WHERE a.[componente_id] = 32 \r\n" +
                            "                    AND b.[componente_id] = 2 \r\n" +
                            "                    AND c.[componente_id] = 5\r\n" +
                            "                    and d.[componente_id] = 3";

                //Executando a pesquisa no banco mobile (SQLite)
                DataTable dtForm_instancia = new DataTable();
                // Runs on the mobile SQLite cache. It yields one row per instance that has
                // components 32, 2, 5 and 3, aliased cns, cnes, dt_conclusao (with that value's
                // dh_criacao) and mes_atendimento, plus the instance's own creation time. Although
                // written as LEFT JOINs, the WHERE filters on b, c and d drop instances missing
                // any of those components.
                dtForm_instancia = ModuleConnect.executeSQLiteResult(sql, ModuleConnect.CACHE_MOBILE, null);

                //Verificando se a busca retornou resultados
                if (dtForm_instancia != null)
                {
                    //Obtendo a quantidade de linhas retornadas
                    int qtLinhas = dtForm_instancia.Rows.Count;

                    //Configurando a barra de Progresso
                    systemProgressBar.Minimum = 0;
                    // The maximum is count minus one so the last assigned Value, count minus one,
                    // fills the bar. For example, 10 rows give Maximum 9 and values 0 to 9. Zero
                    // rows leave both bounds at 0.
                    if (qtLinhas > 0)
                    {
                        systemProgressBar.Maximum = qtLinhas - 1;
                    }
                    else
                    {
                        systemProgressBar.Maximum = qtLinhas;
                    }

                    for (int i = 0; i < qtLinhas; i++)
                    {
                        systemProgressBar.Value = i;

                        //Buscando instância similar no servidor CACHE
                        string sqlInstancia = "select a.[instancia_id] as instancia_id, \r\n" +
                                                "       a.[valor] as cns,       \r\n" +
                                                "       b.[valor] as mes_atendimento,       \r\n" +
										        "       i.[dh_criacao] as dh_criacao\r\n" +
                                              "from form_valor a\r\n" +
									        "join form_valor b on b.[instancia_id] = a.instancia_id\r\n" +
									        "join form_instancia i on i.[id] = a.instancia_id\r\n" +
                            "where a.[componente_id] = 32 \r\n" +
                            "and b.[componente_id] = 3\r\n" +
                            "and a.[valor] = '" + escapaAspas(dtForm_instancia.Rows[i]["cns"].ToString()) + 
                                "' and b.[valor] = '" + escapaAspas(dtForm_instancia.Rows[i]["mes_atendimento"].ToString()) + "'";
                        // Looks for a local instance with the same cns (component 32) and the same
                        // month value (component 3). Only the first match is used below.
                        DataTable dtInstanciaCACHE = ModuleConnect.ReadSQLCEDataTable(sqlInstancia, ModuleConnect.LOCAL_DATABASE);



                        if (dtInstanciaCACHE.Rows.Count > 0)
                        {
                            // Both creation times must be in yyyyMMdd HH:mm:ss, or ParseExact
                            // throws. A window of 5 seconds either side of the local time counts
                            // as the same instance. For example, local 10:00:00 and mobile
                            // 10:00:04 fall inside and continue to the insert or update path
                            // below. Mobile 10:00:06 falls outside and is merged into the local
                            // instance as extra lines.
                            DateTime dtCriacaoMobile = DateTime.ParseExact(dtForm_instancia.Rows[i]["inst_dh_criacao"].ToString(), "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                            DateTime dtCriacaoCache = DateTime.ParseExact(dtInstanciaCACHE.Rows[0]["dh_criacao"].ToString(), "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                            DateTime dtCriacaoMaisIntervalo = dtCriacaoCache.AddSeconds(5.0);
                            DateTime dtCriacaoMenosIntervalo = dtCriacaoCache.AddSeconds(-5.0);
                            if (dtCriacaoMobile.CompareTo(dtCriacaoMaisIntervalo) > 0 ||
                                    dtCriacaoMobile.CompareTo(dtCriacaoMenosIntervalo) < 0)
                            {
                                //Procura a última linha da instância do banco CACHE
                                string sqlLinhaCache = "select max(vlr1.[linha])\r\n" +
                                                        "from form_valor vlr1\r\n" +
                                                        "where vlr1.[instancia_id] = " + dtInstanciaCACHE.Rows[0]["instancia_id"].ToString() + " and vlr1.[linha] >= 0;";
                                DataTable dtLinha = ModuleConnect.ReadSQLCEDataTable(sqlLinhaCache, ModuleConnect.LOCAL_DATABASE);
                                // nuLinha is the highest non-negative linha already stored for the
                                // local instance. MAX gives NULL when there are none, which reads
                                // as "" and becomes 0.
                                int nuLinha = (dtLinha.Rows.Count > 0 && dtLinha.Rows[0][0].ToString() != "") ? int.Parse(dtLinha.Rows[0][0].ToString()) : 0;


                                //Faz insert dos dados no CACHE
                                string sqlValores = "select * \r\n" +
                                                        "from valor vlr1\r\n" +
                                                        "where vlr1.[instancia_id] = " + dtForm_instancia.Rows[i]["instancia_id"].ToString() + " and vlr1.[linha] >= 0;";

                                // Renumbering: each time a mobile row's linha rises above the last
                                // one seen, linhaAtual advances by one, so mobile lines continue
                                // after the local maximum. A row whose linha is not greater stays
                                // on the current number. For example, local max 2 and mobile linha
                                // values 0, 0, 1 are written as 3, 3, 4.
                                int linhaAtual = nuLinha;
                                int linhaAnterior = -1;
                                DataTable dt = ModuleConnect.executeSQLiteResult(sqlValores, ModuleConnect.CACHE_MOBILE, null);
                                for (int j = 0; j < dt.Rows.Count; j++)
                                {
                                    int linha = int.Parse(dt.Rows[j]["linha"].ToString());
                                    if (linha > linhaAnterior)
                                    {
                                        linhaAnterior = linha;
                                        linhaAtual++;
                                    }

                                    insereLinha(dt, j, linhaAtual, int.Parse(dtInstanciaCACHE.Rows[0]["instancia_id"].ToString()));
                                }
                                // The instance's values are already merged here, so continue skips
                                // the insert and update path for this row.
                                continue;
                            }
                        }

                        //Fazendo a pesquisa no banco de dados do CACHE para verificar se o cns consta no banco
                        string sqlCACHE = "SELECT MAX(a.[instancia_id]) as instancia_id, a.[valor] as cns, \r\n" +
                                            "                        b.[valor] as cnes, c.[dh_criacao] as dh_criacao ,c.[valor] as dt_conclusao \r\n" +
                                            "                   FROM form_valor a \r\n" +
                                            "                   LEFT JOIN form_valor b ON b.[instancia_id] = a.[instancia_id] \r\n" +
                                            "                   LEFT JOIN form_valor c ON c.[instancia_id] = a.[instancia_id]\r\n" +
                                            "                   WHERE a.[valor] = '" + escapaAspas(dtForm_instancia.Rows[i]["cns"].ToString()) + "' AND b.[valor] = '" +
                                                                    escapaAspas(dtForm_instancia.Rows[i]["cnes"].ToString()) + "' and a.componente_id = 32 and b.componente_id = 2 " +
                                            "AND c.[componente_id] = '5'  and c.dh_criacao = '" + escapaAspas(dtForm_instancia.Rows[i]["dh_criacao"].ToString()) + "'";

                        DataTable dtBanco = new DataTable();

                        // Looks for a local instance with the same cns, the same cnes and a
                        // conclusion-date component (5) whose dh_criacao text equals the mobile
                        // one. Rows[0] is read directly below, and an empty cns there is treated
                        // as no match.
                        dtBanco = ModuleConnect.ReadSQLCEDataTable(sqlCACHE, ModuleConnect.LOCAL_DATABASE);

                        //Verificando o resultado da pesquisa
                        //Caso possua algum dado instanciado no CACHE, irá fazer a atualização
                        //Caso não possua algum dado instanciado no CACHE, irá fazer a inserção

                        if (dtBanco.Rows[0]["cns"].ToString() == "" || 
                            (dtBanco.Rows[0]["dt_conclusao"].ToString() != "" && dtBanco.Rows[0]["dh_criacao"].ToString().Substring(0, 10) != dtForm_instancia.Rows[i]["dh_criacao"].ToString().Substring(0, 10)))
                        {
                            try
                            {
                                //Obtendo as intâncias que serão utilizadas no insert
                                String sqlInstanciaOrigem = "SELECT * FROM instancia WHERE id = " + dtForm_instancia.Rows[i]["instancia_id"].ToString();
                                DataTable dtInstanciaOrigem = new DataTable();
                                dtInstanciaOrigem = ModuleConnect.executeSQLiteResult(sqlInstanciaOrigem, ModuleConnect.CACHE_MOBILE, null);
                                // Each source column is read as text, and an empty value becomes
                                // null. A null passes through escapaAspas unchanged and
                                // concatenates as an empty string, so the literal written inside
                                // the quotes is the same as for an empty value.
                                string id_server = dtInstanciaOrigem.Rows[0]["id_server"].ToString() ;
                                if (id_server == "" ||
                                    id_server == null) {
                                    id_server = null;
                                }

                                string dh_criacao = dtInstanciaOrigem.Rows[0]["dh_criacao"].ToString() ;
                                if (dh_criacao == "" ||
                                    dh_criacao == null) {
                                    dh_criacao = null;
                                }

                                string dh_alteracao = dtInstanciaOrigem.Rows[0]["dh_alteracao"].ToString() ;
                                if (dh_alteracao == "" ||
                                    dh_alteracao == null) {
                                    dh_alteracao = null;
                                }

                                string enviado = dtInstanciaOrigem.Rows[0]["enviado"].ToString() ;
                                if (enviado == "" ||
                                    enviado == null) {
                                    enviado = null;
                                }

                                string latitude = dtInstanciaOrigem.Rows[0]["latitude"].ToString() ;
                                if (latitude == "" ||
                                    latitude == null) {
                                    latitude = null;
                                }

                                string longitude = dtInstanciaOrigem.Rows[0]["longitude"].ToString() ;
                                if (longitude == "" ||
                                    longitude == null) {
                                    longitude = null;
                                }

                                string descricao = dtInstanciaOrigem.Rows[0]["descricao"].ToString() ;
                                if (descricao == "" ||
                                    descricao == null) {
                                    descricao = null;
                                }

                                string identificacao = dtInstanciaOrigem.Rows[0]["identificacao"].ToString() ;
                                if (identificacao == "" ||
                                    identificacao == null) {
                                    identificacao = null;
                                }
                                
                                string status = dtInstanciaOrigem.Rows[0]["status"].ToString() ;
                                if (status == "" ||
                                    status == null) {
                                    status = null;
                                }

                                // A non-empty conclusion date on the mobile forces status "2",
                                // overriding whatever status the device stored.
                                if (dtForm_instancia.Rows[i]["dt_conclusao"].ToString() != "")
                                {
                                    status = "2";
                                }

                                string usuario_id = dtInstanciaOrigem.Rows[0]["usuario_id"].ToString() ;
                                if (usuario_id == "" ||
                                    usuario_id == null) {
                                    usuario_id = null;
                                }

                                string container_id = dtInstanciaOrigem.Rows[0]["container_id"].ToString() ;
                                if (container_id == "" ||
                                    container_id == null) {
                                    container_id = null;
                                }

                                // These four device values go into the co_equipe, cnes,
                                // competencia and equipamento columns of the insert below.
                                string co_equipe = infoDispositivo[0];
                                string cnes = infoDispositivo[1];
                                string competencia = infoDispositivo[2];
                                string equipamento = infoDispositivo[3];

                                //Inserindo os dados da instância no banco Cache
                                String sqlInsert = "INSERT INTO form_instancia(id_server,dh_criacao,dh_alteracao,enviado,latitude,longitude,descricao,identificacao,status,usuario_id,container_id,co_equipe,cnes,competencia,equipamento) " +
                                                    "VALUES('" + escapaAspas(id_server) + "','" + 
                                                                escapaAspas(dh_criacao) + "','" +
                                                                escapaAspas(dh_alteracao) + "','" +
                                                                escapaAspas(enviado) + "','" +
                                                                escapaAspas(latitude) + "','" +
                                                                escapaAspas(longitude) + "','" + 
                                                                escapaAspas(descricao) + "','" +
                                                                escapaAspas(identificacao) + "','" +
                                                                escapaAspas(status) + "','" +
                                                                escapaAspas(usuario_id) + "','" +
                                                                escapaAspas(container_id) + "','" + 
                                                                escapaAspas(competencia) + "','" + 
                                                                escapaAspas(cnes) + "','" + 
                                                                escapaAspas(co_equipe) + "','" +
                                                                escapaAspas(equipamento) + "')";

                                //Fazendo a inserção no banco de dados
                                if (ModuleConnect.InsertOrUpdateSQLCE(sqlInsert, ModuleConnect.LOCAL_DATABASE))
                                {
                                    //Realizando a busca da última instância inserida no banco CACHE
                                    String sqlSelect = "SELECT MAX(id) as id FROM form_instancia";
                                    // The new instance's id is taken as the highest id in
                                    // form_instancia, read right after the insert succeeds.
                                    DataTable dtInstanciaDestino = new DataTable();
                                    dtInstanciaDestino = ModuleConnect.ReadSQLCEDataTable(sqlSelect, ModuleConnect.LOCAL_DATABASE);

                                    // InstanciaId pairs the mobile instance id with the new local
                                    // id and is handed to syncTabValor on a new thread. The loop
                                    // therefore moves to the next instance without waiting for the
                                    // values to be copied.
                                    InstanciaId instanciaId = new InstanciaId();
                                    instanciaId.instanciaIdOld = dtForm_instancia.Rows[i]["instancia_id"].ToString();

                                    if (dtInstanciaDestino != null)
                                    {
                                        instanciaId.instanciaIdNew = dtInstanciaDestino.Rows[0]["id"].ToString();
                                        Thread syncThread = new Thread(syncTabValor);
                                        syncThread.Start(instanciaId);
                                    }
                                    else
                                    {
                                        //Como está sendo inserida, a chave no banco local terá que ser 0.
                                        instanciaId.instanciaIdNew = "0";
                                        Thread syncThread = new Thread(syncTabValor);
                                        syncThread.Start(instanciaId);
                                    }
                                }
                                else {
                                    MessageBox.Show("Erro ao INSERIR procedimentos.");
                                }
                            }
                            catch (Exception e)
                            {
                                // Any exception in the insert branch is shown as a message, and
                                // the loop then goes on with the next mobile instance.
                                MessageBox.Show(e.ToString());
                            }
                        }
                        else
                        {
                            // Update branch: instanciaId is the matched local instance and
                            // instanciaIdMobile the device's. Both are passed on so changes can be
                            // copied from one to the other.
                            String instanciaId = dtBanco.Rows[0]["instancia_id"].ToString();
                            String instanciaIdMobile = dtForm_instancia.Rows[i]["instancia_id"].ToString();

                            // A concluded mobile instance sets the local status to 2 and
                            // overwrites the local component 5 value with the mobile conclusion
                            // date.
                            if (dtForm_instancia.Rows[i]["dt_conclusao"].ToString() != "")
                            {
                                sql = "UPDATE form_instancia SET status = 2 WHERE id = " + instanciaId;
                                ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);

                                sql = "UPDATE form_valor SET valor = '" + escapaAspas(dtForm_instancia.Rows[i]["dt_conclusao"].ToString()) +
                                    "' WHERE instancia_id = " + instanciaId + " AND componente_id = 5";
                                ModuleConnect.InsertOrUpdateSQLCE(sql, ModuleConnect.LOCAL_DATABASE);
                            }

                            // Changed instance fields are copied first, then procedures, for every
                            // matched instance whether concluded or not.
                            atualizaValoresAlterados(instanciaId, instanciaIdMobile);
                            syncProcedimentos(instanciaId, instanciaIdMobile);
                        }
                    }
                }
            }
            else
            {
                // Reached only when the device returned no registration info. Nothing is read from
                // or written to either database in that case.
                MessageBox.Show("Aparelho sem informações de sincronização. Verifique se o mesmo está cadastrado no sistema.");
            }
        }

        private void atualizaValoresAlterados(String instanciaIdLocal, String instanciaIdMobile)
        {
            // Both ids are placed in the SQL without quotes. This matches the callers, which pass
            // ids read from numeric id columns.
            string sqlCache = "select * from form_instancia where id = " + instanciaIdLocal;
            string sqlMobile = "select * from instancia where id = " + instanciaIdMobile;

            DataTable dtCache = ModuleConnect.ReadSQLCEDataTable(sqlCache, ModuleConnect.LOCAL_DATABASE);
            if (dtCache != null && dtCache.Rows.Count>0) {
                string dhalteracaoCache = dtCache.Rows[0]["dh_alteracao"].ToString();
                string dhalteracaoCacheConvert;
                // A local dh_alteracao of 8 characters or fewer, or a missing one, counts as
                // DateTime.MinValue. Formatting MinValue with the same pattern gives text that
                // ParseExact can read back.
                if (dhalteracaoCache != null && dhalteracaoCache.Trim().Length > 8)
                {
                    dhalteracaoCacheConvert = dhalteracaoCache;
                }
                else {
                    dhalteracaoCacheConvert = DateTime.MinValue.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                }
                DateTime dataCacheAlteracao = DateTime.ParseExact(dhalteracaoCacheConvert, "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);

                // The mobile instance is expected to exist, since Rows[0] is read without a count
                // check. An empty or DBNull dh_alteracao there also falls back to
                // DateTime.MinValue.
                DataTable dtMobile = ModuleConnect.executeSQLiteResult(sqlMobile, ModuleConnect.CACHE_MOBILE, null);
                string dhalteracaoMobileConvert;
                if (!(dtMobile.Rows[0]["dh_alteracao"] is DBNull) && !(dtMobile.Rows[0]["dh_alteracao"].ToString().Trim() == ""))
                {
                    dhalteracaoMobileConvert = dtMobile.Rows[0]["dh_alteracao"].ToString();
                }
                else
                {
                    dhalteracaoMobileConvert = DateTime.MinValue.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                }
                DateTime dataInstanciaAlteracaoMobile = DateTime.ParseExact(dhalteracaoMobileConvert, "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);

                // Only a strictly newer mobile time triggers the update. For example, an unset
                // local time (MinValue) against any real mobile time updates. Two unset values
                // compare equal and change nothing.
                if (dataInstanciaAlteracaoMobile.CompareTo(dataCacheAlteracao) > 0) {

                    // dh_alteracao is written back in yyyyMMdd HH:mm:ss so the next comparison can
                    // parse it. Longitude and latitude are copied as text. The attendance values
                    // are then updated through atualizaValoresAtendimento.
                    string sql_update_form_instancia = "update form_instancia set dh_alteracao = '" + 
                        dataInstanciaAlteracaoMobile.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + 
                        "', longitude = '" + escapaAspas(dtMobile.Rows[0]["longitude"].ToString()) + 
                        "', latitude = '" + escapaAspas(dtMobile.Rows[0]["latitude"].ToString()) + 
                        "' where id = " + instanciaIdLocal;
                    ModuleConnect.InsertOrUpdateSQLCE(sql_update_form_instancia, ModuleConnect.LOCAL_DATABASE);

                    atualizaValoresAtendimento(instanciaIdLocal, instanciaIdMobile);
                }
            }
        }

        /// <summary>
        /// Doubles each single quote so text can sit inside a quoted SQL literal. For example,
        /// d'agua becomes d''agua. Null is returned as null.
        /// </summary>
        private static string escapaAspas(string valor)
        {
            if (valor == null)
                return null;
            return valor.Replace("'", "''");
        }
    } 
}
