/*
 * Writes the mobile database's tables into one nested XML file and restores such a file by
 * emptying those tables and inserting its rows again. The tables covered are establishments,
 * teams, EMAD/EMAP links, devices, patients, local and mobile users, device serials, and form
 * instances with their values. Backup reads through SQL CE or SQLite, depending on baseNova, but
 * restore always inserts through InsertSQLCE. The writer puts each record's scalar fields before
 * its child collections, and the reader relies on that order. Each read method collects fields
 * into a dictionary and inserts the parent row when the first child element appears, or at the
 * parent's closing tag if no child appears, then passes the parent's key or new row id to the
 * child reader. All read methods share one forward-only XmlTextReader, so each must return on its
 * own closing tag for the caller's loop to resume correctly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using br.gov.torrolor.raas.mobile;
using RAASADMobile.Module;
using Ionic.Zip;
using System.Globalization;
using System.ComponentModel;

namespace RAASADMobile.br.gov.torrolor.questionarios.raasadmob.entidade.arquivo
{
    /// <summary>
    /// Holds no instance state beyond the static paths and version string. Each backup or restore
    /// call opens its own writer or readers, so one instance can run both.
    /// </summary>
    public class BackupBancoXML
    {

        private static string directory = Application.StartupPath;
        /// <summary>
        /// Computed once, when the type is initialized, as a backup folder under the executable's
        /// folder; every backup file is created here.
        /// </summary>
        private static string diretorioSaida = Application.StartupPath + @"\backup";
        /// <summary>
        /// Written into each file's versao element. realizaRestauracao never dispatches on versao,
        /// so a restore does not check it.
        /// </summary>
        private static string versao = "1.0.2";

        /// <summary>
        /// Writes a complete backup and returns the file path. When baseNova is true, every query
        /// goes through ReadSQLCEDataTable; when it is false, every query goes through
        /// executeSQLiteResult. The SQL text and connection constant are the same either way. The
        /// flag is passed to every helper, so the whole file comes from one engine. worker may be
        /// null; progress 10, 20 and 30 is reported only when the worker reports progress.
        /// </summary>
        public string realizarNovoBackup(BackgroundWorker worker, bool baseNova)
        {
            // CreateDirectory does nothing when the folder already exists, so repeated backups add
            // files beside the earlier ones.
            System.IO.Directory.CreateDirectory(diretorioSaida);
            //Criação do arquivo
            string fileName = "backup_" + DateTime.Now.ToString("yyyyMMdd_HHmmss",CultureInfo.InvariantCulture) + ".bck";
            // The name has one-second resolution and uses invariant-culture digits: year, month
            // and day, an underscore, then 24-hour hour, minute and second, with a .bck extension.
            string caminho = diretorioSaida + "\\" + fileName;
            // A null encoding makes XmlTextWriter write UTF-8. The file is created or overwritten,
            // and no indentation is added, because the default formatting is None.
            XmlTextWriter xmlWriter = new XmlTextWriter(caminho, null);
            // Emits the XML declaration, which realizaRestauracao skips with its first
            // reader.Read() before its dispatch loop.
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("backup");

            xmlWriter.WriteStartElement("data_hora");
            // Comes from a second DateTime.Now call, so it can be one second later than the stamp
            // in the file name.
            xmlWriter.WriteString(DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("versao");
            xmlWriter.WriteString(versao);
            xmlWriter.WriteEndElement();

            // Stays open across the whole CNES loop and is closed only after the progress 10
            // report.
            xmlWriter.WriteStartElement("estabelecimentos");

            //Backup de CNES+equipe
            DataTable result = null;
            if (baseNova)
            {
                result = ModuleConnect.ReadSQLCEDataTable("select * from mob_cnes", Constantes.CONN_MOBILE);
            }
            else {
                result = ModuleConnect.executeSQLiteResult("select * from mob_cnes", Constantes.CONN_MOBILE, null);
            }
            // Each cnes element gets num_cnes, descricao_cnes, co_ibge and uf first, then equipes,
            // then equipes_emad_emap. readCNES needs num_cnes already read when the first equipe
            // arrives, because it inserts mob_cnes at that point and passes the number down.
            for (int i = 0; i < result.Rows.Count; i++)
            {
                xmlWriter.WriteStartElement("cnes");

                xmlWriter.WriteStartElement("num_cnes");
                // Kept in a variable because it is also the key the helpers use to select this
                // establishment's teams and EMAD/EMAP rows.
                String cnes = result.Rows[i]["num_cnes"].ToString();
                xmlWriter.WriteString(cnes);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("descricao_cnes");
                xmlWriter.WriteString(result.Rows[i]["descricao_cnes"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("co_ibge");
                xmlWriter.WriteString(result.Rows[i]["co_ibge"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("uf");
                xmlWriter.WriteString(result.Rows[i]["uf"].ToString());
                xmlWriter.WriteEndElement();

                // Nesting teams inside this cnes element lets the restore link each team to the
                // enclosing establishment's num_cnes.
                backupEquipes(xmlWriter, cnes, baseNova);
                
                backupEmadEmap(xmlWriter, cnes, baseNova);

                xmlWriter.WriteEndElement();
            }

            if (worker != null && worker.WorkerReportsProgress)
            {
                worker.ReportProgress(10);
            }
            xmlWriter.WriteEndElement();

            //Backup de usuarios
            xmlWriter.WriteStartElement("usuarios");

            //Usuario local
            xmlWriter.WriteStartElement("local");
            // Reused below for the usuario_mobile rows once the local users are written.
            DataTable result2 = null;
            if (baseNova)
            {
                result2 = ModuleConnect.ReadSQLCEDataTable("select * from usuario_local", Constantes.CONN_MOBILE);
            }
            else {
                result2 = ModuleConnect.executeSQLiteResult("select * from usuario_local", Constantes.CONN_MOBILE, null);
            }
            // Each usuario_local becomes one element with four text fields; readUsuarioLocal
            // inserts it at its closing tag.
            for (int i = 0; i < result2.Rows.Count; i++)
            {
                xmlWriter.WriteStartElement("usuario_local");

                xmlWriter.WriteStartElement("nome_completo");
                xmlWriter.WriteString(result2.Rows[i]["nome_completo"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("email");
                xmlWriter.WriteString(result2.Rows[i]["email"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("login");
                xmlWriter.WriteString(result2.Rows[i]["login"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("senha");
                xmlWriter.WriteString(result2.Rows[i]["senha"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();

            }

            // Closes local only; usuarios stays open while the mobile users are written.
            xmlWriter.WriteEndElement();

            //Usuario mobile e suas instancias, equipamentos e dados submetidos
            xmlWriter.WriteStartElement("mobile");

            if (worker != null && worker.WorkerReportsProgress)
            {
                worker.ReportProgress(20);
            }

            if (baseNova)
            {
                result2 = ModuleConnect.ReadSQLCEDataTable("select * from usuario_mobile", Constantes.CONN_MOBILE);
            }
            else {
                result2 = ModuleConnect.executeSQLiteResult("select * from usuario_mobile", Constantes.CONN_MOBILE, null);
            }
            // The id column is not written. Restore links serials and instances to the row id that
            // InsertSQLCE returns instead.
            for (int i = 0; i < result2.Rows.Count; i++)
            {
                xmlWriter.WriteStartElement("usuario_mobile");

                xmlWriter.WriteStartElement("nome_completo");
                xmlWriter.WriteString(result2.Rows[i]["nome_completo"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("email");
                xmlWriter.WriteString(result2.Rows[i]["email"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("login");
                xmlWriter.WriteString(result2.Rows[i]["login"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("senha");
                xmlWriter.WriteString(result2.Rows[i]["senha"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("cns");
                xmlWriter.WriteString(result2.Rows[i]["cns"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("cbo");
                xmlWriter.WriteString(result2.Rows[i]["cbo"].ToString());
                xmlWriter.WriteEndElement();

                //Serial
                xmlWriter.WriteStartElement("vinculos");

                DataTable result3 = null;
                if (baseNova)
                {
                    // The id comes from the usuario_mobile row just read and is concatenated
                    // unquoted, as a numeric literal.
                    result3 = ModuleConnect.ReadSQLCEDataTable("select * from usuario_mobile_vinculado where id_user_mobile = " + result2.Rows[i]["id"].ToString(), Constantes.CONN_MOBILE);
                }
                else {
                    result3 = ModuleConnect.executeSQLiteResult("select * from usuario_mobile_vinculado where id_user_mobile = " + result2.Rows[i]["id"].ToString(), Constantes.CONN_MOBILE, null);
                }
                // Each serial becomes its own serial_equip element. readUsuarioMobile matches
                // these directly and passes over the vinculos wrapper.
                for (int j = 0; j < result3.Rows.Count; j++)
                {
                    xmlWriter.WriteStartElement("serial_equip");
                    xmlWriter.WriteString(result3.Rows[j]["serial_equip"].ToString());
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();

                //Intancias
                String idUsuario = result2.Rows[i]["id"].ToString();
                // Instances go after vinculos, inside this usuario_mobile element, so the restore
                // inserts the user row before the first serial or instance needs its id.
                backupInstancias(xmlWriter, idUsuario, baseNova);

                xmlWriter.WriteEndElement();

            }

            if (worker != null && worker.WorkerReportsProgress)
            {
                worker.ReportProgress(30);
            }
            // These three calls close mobile, usuarios and the root backup element, in that order.
            // WriteEndDocument and Close then finish and flush the file, so the returned path
            // names a complete document.
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Close();

            return caminho;
        }


        /// <summary>
        /// Writes an instancias wrapper holding one instancia per form_instancia row of the user.
        /// Each instancia has its fourteen scalar fields followed by a valores list built from its
        /// form_valor rows. The flag is tested negated here, but it selects the same engine as in
        /// the caller.
        /// </summary>
        private void backupInstancias(XmlTextWriter xmlWriter, String idUsuario, bool baseNova) {
            xmlWriter.WriteStartElement("instancias");

            DataTable result = null;
            if (!baseNova)
            {
                result = ModuleConnect.executeSQLiteResult("select * from form_instancia where usuario_id = " + idUsuario, Constantes.CONN_MOBILE, null);
            }
            else
            {
                result = ModuleConnect.ReadSQLCEDataTable("select * from form_instancia where usuario_id = " + idUsuario, Constantes.CONN_MOBILE);
            }
            for (int i = 0; i < result.Rows.Count; i++)
            {
                xmlWriter.WriteStartElement("instancia");

                // Used only to select this instance's values and not written, because restore
                // links values to the new id from InsertSQLCE.
                String idInstancia = result.Rows[i]["id"].ToString();
                addElement(xmlWriter, "id_server", result.Rows[i]["id_server"].ToString());
                addElement(xmlWriter, "dh_criacao", result.Rows[i]["dh_criacao"].ToString());
                addElement(xmlWriter, "dh_alteracao", result.Rows[i]["dh_alteracao"].ToString());
                addElement(xmlWriter, "enviado", result.Rows[i]["enviado"].ToString());
                addElement(xmlWriter, "latitude", result.Rows[i]["latitude"].ToString());
                addElement(xmlWriter, "longitude", result.Rows[i]["longitude"].ToString());
                addElement(xmlWriter, "descricao", result.Rows[i]["descricao"].ToString());
                addElement(xmlWriter, "identificacao", result.Rows[i]["identificacao"].ToString());
                addElement(xmlWriter, "status", result.Rows[i]["status"].ToString());
                addElement(xmlWriter, "container_id", result.Rows[i]["container_id"].ToString());
                addElement(xmlWriter, "co_equipe", result.Rows[i]["co_equipe"].ToString());
                // This nested cnes is consumed by readInstancia as an ordinary field. The
                // restore's top-level loop, which also matches the name cnes, never sees it
                // because readInstancia reads through the whole instancia first.
                addElement(xmlWriter, "cnes", result.Rows[i]["cnes"].ToString());
                addElement(xmlWriter, "competencia", result.Rows[i]["competencia"].ToString());
                addElement(xmlWriter, "equipamento", result.Rows[i]["equipamento"].ToString());


                // valores follows every scalar field, so readInstancia already holds the complete
                // row when the first elemento makes it insert form_instancia.
                xmlWriter.WriteStartElement("valores");
                DataTable result2 = null;
                if (!baseNova)
                {
                    result2 = ModuleConnect.executeSQLiteResult("select * from form_valor where instancia_id = " + idInstancia, Constantes.CONN_MOBILE, null);
                }
                else {
                    result2 = ModuleConnect.ReadSQLCEDataTable("select * from form_valor where instancia_id = " + idInstancia, Constantes.CONN_MOBILE);
                }
                // One elemento per form_valor row; readValorInstancia inserts each one at its
                // closing tag.
                for (int j = 0; j < result2.Rows.Count; j++)
                {
                    xmlWriter.WriteStartElement("elemento");
                    addElement(xmlWriter, "valor", result2.Rows[j]["valor"].ToString());
                    addElement(xmlWriter, "dh_criacao", result2.Rows[j]["dh_criacao"].ToString());
                    addElement(xmlWriter, "dh_alteracao", result2.Rows[j]["dh_alteracao"].ToString());
                    addElement(xmlWriter, "linha", result2.Rows[j]["linha"].ToString());
                    addElement(xmlWriter, "componente_id", result2.Rows[j]["componente_id"].ToString());
                    addElement(xmlWriter, "container_id", result2.Rows[j]["container_id"].ToString());
                    addElement(xmlWriter, "container_repetivel_id", result2.Rows[j]["container_repetivel_id"].ToString());
                    addElement(xmlWriter, "titulo_container", result2.Rows[j]["titulo_container"].ToString());
                    addElement(xmlWriter, "titulo_componente", result2.Rows[j]["titulo_componente"].ToString());

                    xmlWriter.WriteEndElement();
                }

                xmlWriter.WriteEndElement();

                //Fim instancia
                xmlWriter.WriteEndElement();

            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes one element containing valor as text. WriteString escapes characters such as &lt;
        /// and &amp;, and addValue reads them back as plain text.
        /// </summary>
        private void addElement(XmlTextWriter xmlWriter, String nomeElemento, String valor)
        {
            xmlWriter.WriteStartElement(nomeElemento);
            xmlWriter.WriteString(valor);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes an equipes element listing this establishment's mob_equipe rows. Each team holds
        /// its three scalar fields, then its patients, then its devices.
        /// </summary>
        private void backupEquipes(XmlTextWriter xmlWriter, String codigoCnes, bool baseNova)
        {
            DataTable result = null;
            if (!baseNova)
            {
                // Doubling each single quote keeps the value inside the SQL string literal; for
                // example 12'3 becomes '12''3'.
                result = ModuleConnect.executeSQLiteResult("select * from mob_equipe where cnes_pai = '" + codigoCnes.Replace("'", "''") + "'", Constantes.CONN_MOBILE, null);
            }
            else {
                result = ModuleConnect.ReadSQLCEDataTable("select * from mob_equipe where cnes_pai = '" + codigoCnes.Replace("'", "''") + "'", Constantes.CONN_MOBILE);
            }
            // The wrapper is written even when no team matches. Restore ignores wrapper names and
            // reacts only to equipe.
            xmlWriter.WriteStartElement("equipes");
            for (int i = 0; i < result.Rows.Count; i++)
            {

                xmlWriter.WriteStartElement("equipe");

                xmlWriter.WriteStartElement("nome_equipe");
                xmlWriter.WriteString(result.Rows[i]["nome_equipe"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("tipo_equipe");
                xmlWriter.WriteString(result.Rows[i]["tipo_equipe"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("co_equipe");
                // Kept because this team code selects both the patients and the devices written
                // below.
                String codigoEquipe = result.Rows[i]["co_equipe"].ToString();
                xmlWriter.WriteString(codigoEquipe);
                xmlWriter.WriteEndElement();

                //Pacientes
                backupPacientes(xmlWriter, codigoEquipe, baseNova);

                //Dispositivos/Serial
                backupDispositivos(xmlWriter, codigoEquipe, baseNova);

                // Closes equipe. The three scalar fields come before any paciente or dispositivo,
                // which readEquipe needs before it inserts the team row.
                xmlWriter.WriteEndElement();

            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the EMAD/EMAP rows whose cnes_pai equals this establishment, as pairs of
        /// id_equipe_emad and id_equipe_emap.
        /// </summary>
        private void backupEmadEmap(XmlTextWriter xmlWriter, String codigoCnes, bool baseNova)
        {
            DataTable result = null;
            if (!baseNova)
            {
                result = ModuleConnect.executeSQLiteResult("select * from mob_emad_emap where cnes_pai = '" + codigoCnes.Replace("'", "''") + "'", Constantes.CONN_MOBILE, null);
            }
            else {
                result = ModuleConnect.ReadSQLCEDataTable("select * from mob_emad_emap where cnes_pai = '" + codigoCnes.Replace("'", "''") + "'", Constantes.CONN_MOBILE);
            }
            xmlWriter.WriteStartElement("equipes_emad_emap");
            for (int i = 0; i < result.Rows.Count; i++)
            {
                xmlWriter.WriteStartElement("equipe_emad_emap");

                xmlWriter.WriteStartElement("id_equipe_emad");
                xmlWriter.WriteString(result.Rows[i]["id_equipe_emad"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("id_equipe_emap");
                xmlWriter.WriteString(result.Rows[i]["id_equipe_emap"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
        }


        /// <summary>
        /// Patients come through CONN_MOBILE_INFO_PAC, a different connection constant from the
        /// other tables. They are matched by id_equipe equal to the team's co_equipe, the same key
        /// readEquipe later passes to readPaciente.
        /// </summary>
        private void backupPacientes(XmlTextWriter xmlWriter, String codigoEquipe, bool baseNova)
        {
            DataTable result = null;
            if (baseNova)
            {
                result = ModuleConnect.ReadSQLCEDataTable("select * from info_paciente where id_equipe = '" + codigoEquipe.Replace("'", "''") + "'", Constantes.CONN_MOBILE_INFO_PAC);
            }
            else {
                result = ModuleConnect.executeSQLiteResult("select * from info_paciente where id_equipe = '" + codigoEquipe.Replace("'", "''") + "'", Constantes.CONN_MOBILE_INFO_PAC, null);
            }
            xmlWriter.WriteStartElement("pacientes");
            for (int i = 0; i < result.Rows.Count; i++)
            {
                xmlWriter.WriteStartElement("paciente");

                xmlWriter.WriteStartElement("cns");
                xmlWriter.WriteString(result.Rows[i]["cns"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("nome");
                xmlWriter.WriteString(result.Rows[i]["nome"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("data_nascimento");
                xmlWriter.WriteString(result.Rows[i]["data_nascimento"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("nacionalidade");
                xmlWriter.WriteString(result.Rows[i]["nacionalidade"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("raca_cor");
                xmlWriter.WriteString(result.Rows[i]["raca_cor"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("etnia");
                xmlWriter.WriteString(result.Rows[i]["etnia"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("nome_mae");
                xmlWriter.WriteString(result.Rows[i]["nome_mae"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("nome_responsavel");
                xmlWriter.WriteString(result.Rows[i]["nome_responsavel"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("municipio_residencia");
                xmlWriter.WriteString(result.Rows[i]["municipio_residencia"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("uf");
                xmlWriter.WriteString(result.Rows[i]["uf"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("cd_ibge_municipio");
                xmlWriter.WriteString(result.Rows[i]["cd_ibge_municipio"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("cep");
                xmlWriter.WriteString(result.Rows[i]["cep"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("endereco");
                xmlWriter.WriteString(result.Rows[i]["endereco"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("complemento");
                xmlWriter.WriteString(result.Rows[i]["complemento"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("tel_celular");
                xmlWriter.WriteString(result.Rows[i]["tel_celular"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("tel_contato");
                xmlWriter.WriteString(result.Rows[i]["tel_contato"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("sexo");
                xmlWriter.WriteString(result.Rows[i]["sexo"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("nu_prontuario");
                xmlWriter.WriteString(result.Rows[i]["nu_prontuario"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("dh_atualizacao");
                xmlWriter.WriteString(result.Rows[i]["dh_atualizacao"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the devices whose co_equipe matches. Their cnes_pai and id_equipe are written,
        /// but readDispositivo takes only serial_equip from the file and sets those two columns
        /// itself.
        /// </summary>
        private void backupDispositivos(XmlTextWriter xmlWriter, String codigoEquipe, bool baseNova)
        {
            DataTable result = null;
            if (!baseNova)
            {
                result = ModuleConnect.executeSQLiteResult("select * from mob_dispositivo where co_equipe = '" + codigoEquipe.Replace("'", "''") + "'", Constantes.CONN_MOBILE, null);
            }
            else {
                result = ModuleConnect.ReadSQLCEDataTable("select * from mob_dispositivo where co_equipe = '" + codigoEquipe.Replace("'", "''") + "'", Constantes.CONN_MOBILE); 
            }
            xmlWriter.WriteStartElement("dispositivos");
            for (int i = 0; i < result.Rows.Count; i++)
            {
                xmlWriter.WriteStartElement("dispositivo");

                xmlWriter.WriteStartElement("cnes_pai");
                xmlWriter.WriteString(result.Rows[i]["cnes_pai"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("id_equipe");
                xmlWriter.WriteString(result.Rows[i]["id_equipe"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("serial_equip");
                xmlWriter.WriteString(result.Rows[i]["serial_equip"].ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Replaces the database contents with the backup at nomeArquivo: it validates the XML,
        /// clears ten tables, then streams the file and inserts rows as parent elements close or
        /// first children appear. Any failure after clearing leaves the tables partly filled.
        /// Progress 60 is reported only after every insert.
        /// </summary>
        public void realizaRestauracao(String nomeArquivo, BackgroundWorker worker)
        {
            //Leitura do arquivo inteiro antes da limpeza: um arquivo ausente, corrompido ou truncado para aqui, com o banco intacto
            using (XmlTextReader leitura = new XmlTextReader(nomeArquivo))
            {
                // A null resolver stops the reader from fetching any external DTD or entity the
                // file refers to.
                leitura.XmlResolver = null;
                // Reading to the end throws XmlException on malformed or truncated XML before any
                // table is touched. It checks only well-formedness, not whether the expected
                // elements are present.
                while (leitura.Read())
                {
                }
            }

            //Limpeza do banco
            ModuleConnect.ClearTable("mob_cnes", Constantes.CONN_MOBILE);
            ModuleConnect.ClearTable("mob_equipe", Constantes.CONN_MOBILE);
            ModuleConnect.ClearTable("mob_dispositivo", Constantes.CONN_MOBILE);
            ModuleConnect.ClearTable("mob_emad_emap", Constantes.CONN_MOBILE);
            ModuleConnect.ClearTable("usuario_local", Constantes.CONN_MOBILE);
            ModuleConnect.ClearTable("usuario_mobile", Constantes.CONN_MOBILE);
            ModuleConnect.ClearTable("usuario_mobile_vinculado", Constantes.CONN_MOBILE);
            ModuleConnect.ClearTable("form_instancia", Constantes.CONN_MOBILE);
            ModuleConnect.ClearTable("form_valor", Constantes.CONN_MOBILE);

            // Patients are held behind a separate connection constant and are cleared there.
            ModuleConnect.ClearTable("info_paciente", Constantes.CONN_MOBILE_INFO_PAC);

            // A fresh reader starts again from the beginning, because the validating reader has
            // already run to the end.
            XmlTextReader reader = new XmlTextReader(nomeArquivo);
            reader.XmlResolver = null;
            // Consumes the XML declaration written by WriteStartDocument before dispatching
            // starts.
            reader.Read();

            // Only start tags named cnes, usuario_local or usuario_mobile are dispatched;
            // data_hora, versao and every wrapper are passed over. Each handler reads through its
            // own closing tag, so same-named elements nested deeper are consumed before this loop
            // could see them.
            while (reader.Read())
            {
                reader.MoveToElement();
                if (reader.Name == "cnes" && reader.NodeType != XmlNodeType.EndElement)
                {
                    readCNES(reader);
                }
                else if (reader.Name == "usuario_local" && reader.NodeType != XmlNodeType.EndElement)
                {
                    readUsuarioLocal(reader);
                }
                else if (reader.Name == "usuario_mobile" && reader.NodeType != XmlNodeType.EndElement)
                {
                    readUsuarioMobile(reader);
                }
            }

            if (worker != null && worker.WorkerReportsProgress)
            {
                worker.ReportProgress(60);
            }
        }

        private void readUsuarioMobile(XmlTextReader reader)
        {
            Dictionary<String, Object> valores = new Dictionary<String, Object>();
            // Turns true once the usuario_mobile row has been inserted, so the closing tag does
            // not insert the row a second time.
            bool firstTime = false;
            // Holds the id returned by InsertSQLCE, which serials and instances receive as their
            // link to this user.
            long idRowBanco = 0;
            while (reader.Read())
            {
                reader.MoveToElement();
                if (reader.Name == "usuario_mobile" && reader.NodeType == XmlNodeType.EndElement)
                {
                    if (!firstTime)
                    {
                        ModuleConnect.InsertSQLCE("usuario_mobile", valores, Constantes.CONN_MOBILE);
                    }
                    return;
                }

                // Scalar fields are collected as they pass. Any field read after the row has been
                // inserted is added to the dictionary but never stored, so the writer's
                // fields-first order matters.
                addValue(valores, reader, "nome_completo");

                addValue(valores, reader, "email");

                addValue(valores, reader, "login");

                addValue(valores, reader, "senha");

                addValue(valores, reader, "cns");

                addValue(valores, reader, "cbo");

                // The reader is still on the serial_equip start tag, which readSerialEquipamento
                // processes itself on its first pass.
                if (reader.Name == "serial_equip" && reader.NodeType != XmlNodeType.EndElement)
                {
                    if (!firstTime)
                    {
                        idRowBanco = ModuleConnect.InsertSQLCE("usuario_mobile", valores, Constantes.CONN_MOBILE);
                        firstTime = true;
                    }
                    readSerialEquipamento(reader, idRowBanco.ToString());
                }
                else if (reader.Name == "instancia" && reader.NodeType != XmlNodeType.EndElement)
                {
                    if (!firstTime)
                    {
                        idRowBanco = ModuleConnect.InsertSQLCE("usuario_mobile", valores, Constantes.CONN_MOBILE);
                        firstTime = true;
                    }
                    // readInstancia returns on </instancia>, and the loop then carries on with the
                    // next instance or the closing usuario_mobile.
                    readInstancia(reader, idRowBanco.ToString());
                }

            }

        }

        /// <summary>
        /// Reads one instancia element, whose start tag the caller has already passed, into
        /// form_instancia with usuario_id set to the new user row id. The row is inserted when the
        /// first elemento appears, so its values can carry the new instance id; otherwise it is
        /// inserted at &lt;/instancia&gt;.
        /// </summary>
        private void readInstancia(XmlTextReader reader, String idUsuarioMobile)
        {
            Dictionary<String, Object> valores = new Dictionary<String, Object>();
            valores.Add("usuario_id", idUsuarioMobile);
            bool firstTime = false;
            long idRowBanco = 0;
            while (reader.Read())
            {
                reader.MoveToElement();
                if (reader.Name == "instancia" && reader.NodeType == XmlNodeType.EndElement)
                {
                    if (!firstTime)
                    {
                        // Reached without an insert only when the instance had no values, as with
                        // an empty valores list.
                        idRowBanco = ModuleConnect.InsertSQLCE("form_instancia", valores, Constantes.CONN_MOBILE);
                    }
                    return;
                }

                // Checked before the field calls, but all fourteen instance fields come before
                // valores in the file, so the row is complete when this branch inserts it.
                if (reader.Name == "elemento" && reader.NodeType != XmlNodeType.EndElement)
                {
                    if (!firstTime)
                    {
                        idRowBanco = ModuleConnect.InsertSQLCE("form_instancia", valores, Constantes.CONN_MOBILE);
                        firstTime = true;
                    }
                    // Returns positioned on </elemento>. The addValue calls below then see that
                    // end tag and store nothing.
                    readValorInstancia(reader, idRowBanco.ToString());
                }

                addValue(valores, reader, "id_server");

                addValue(valores, reader, "dh_criacao");

                addValue(valores, reader, "dh_alteracao");

                addValue(valores, reader, "enviado");

                addValue(valores, reader, "latitude");

                addValue(valores, reader, "longitude");

                addValue(valores, reader, "descricao");

                addValue(valores, reader, "identificacao");

                addValue(valores, reader, "status");

                addValue(valores, reader, "container_id");

                addValue(valores, reader, "co_equipe");

                addValue(valores, reader, "cnes");

                addValue(valores, reader, "competencia");

                addValue(valores, reader, "equipamento");
            }
        }

        /// <summary>
        /// Collects up to nine fields of one elemento and always inserts a form_valor row at
        /// &lt;/elemento&gt;, linked to idInstancia. Fields without text are left out of the
        /// dictionary, so their columns are not part of the insert.
        /// </summary>
        private void readValorInstancia(XmlTextReader reader, String idInstancia)
        {
            Dictionary<String, Object> valores = new Dictionary<String, Object>();
            valores.Add("instancia_id", idInstancia);

            while (reader.Read())
            {
                reader.MoveToElement();
                if (reader.Name == "elemento" && reader.NodeType == XmlNodeType.EndElement)
                {
                    ModuleConnect.InsertSQLCE("form_valor", valores, Constantes.CONN_MOBILE);
                    return;
                }

                addValue(valores, reader, "valor");

                addValue(valores, reader, "dh_criacao");

                addValue(valores, reader, "dh_alteracao");

                addValue(valores, reader, "linha");

                addValue(valores, reader, "componente_id");

                addValue(valores, reader, "container_id");

                addValue(valores, reader, "container_repetivel_id");

                addValue(valores, reader, "titulo_container");

                addValue(valores, reader, "titulo_componente");
            }
        }

        /// <summary>
        /// Uses do-while because the caller is already on the serial_equip start tag: the first
        /// pass reads its text through addValue, and the next Read reaches &lt;/serial_equip&gt;,
        /// which inserts one usuario_mobile_vinculado row and returns.
        /// </summary>
        private void readSerialEquipamento(XmlTextReader reader, String idUsuarioMobile)
        {
            Dictionary<String, Object> valores = new Dictionary<String, Object>();
            valores.Add("id_user_mobile", idUsuarioMobile);
            bool skip = false;
            do
            {
                reader.MoveToElement();
                if(reader.Name == "serial_equip" && reader.NodeType == XmlNodeType.EndElement && !skip) {
                    ModuleConnect.InsertSQLCE("usuario_mobile_vinculado", valores, Constantes.CONN_MOBILE);
                    skip = true;
                    return;
                }

                addValue(valores, reader, "serial_equip");
            }
            while (reader.Read());
        }

        /// <summary>
        /// Collects nome_completo, email, login and senha and inserts one usuario_local row at the
        /// closing tag.
        /// </summary>
        private void readUsuarioLocal(XmlTextReader reader)
        {
            Dictionary<String, Object> valores = new Dictionary<String, Object>();
            while (reader.Read())
            {
                reader.MoveToElement();
                if (reader.Name == "usuario_local" && reader.NodeType == XmlNodeType.EndElement)
                {
                    ModuleConnect.InsertSQLCE("usuario_local", valores, Constantes.CONN_MOBILE);
                    return;
                }

                addValue(valores, reader, "nome_completo");

                addValue(valores, reader, "email");

                addValue(valores, reader, "login");

                addValue(valores, reader, "senha");
            }

        }

        /// <summary>
        /// Reads one cnes element into mob_cnes. The row is inserted before the first equipe or
        /// equipe_emad_emap, or at &lt;/cnes&gt; if there are neither. Children are linked by the
        /// num_cnes text, not by a generated row id.
        /// </summary>
        private void readCNES(XmlTextReader reader)
        {
            Dictionary<String, Object> valores = new Dictionary<String, Object>();
            bool firstTime = false;
            while (reader.Read())
            {
                reader.MoveToElement();
                if (reader.Name == "cnes" && reader.NodeType == XmlNodeType.EndElement)
                {
                    if (!firstTime)
                    {
                        ModuleConnect.InsertSQLCE("mob_cnes", valores, Constantes.CONN_MOBILE);
                    }
                    return;
                }

                addValue(valores, reader, "num_cnes");

                addValue(valores, reader, "descricao_cnes");

                addValue(valores, reader, "co_ibge");

                addValue(valores, reader, "uf");

                if (reader.Name == "equipe" && reader.NodeType != XmlNodeType.EndElement)
                {
                    if (!firstTime)
                    {
                        ModuleConnect.InsertSQLCE("mob_cnes", valores, Constantes.CONN_MOBILE);
                        firstTime = true;
                    }
                    // Needs num_cnes to have been stored with text before this point, which the
                    // writer's field order provides. An indexer lookup of a missing key throws
                    // KeyNotFoundException.
                    readEquipe(reader, valores["num_cnes"].ToString());
                }
                else if (reader.Name == "equipe_emad_emap" && reader.NodeType != XmlNodeType.EndElement)
                {
                    if (!firstTime)
                    {
                        ModuleConnect.InsertSQLCE("mob_cnes", valores, Constantes.CONN_MOBILE);
                        firstTime = true;
                    }
                    readEquipeEmadEmap(reader, valores["num_cnes"].ToString());
                }
            }
        }

        /// <summary>
        /// firstTime is never set here, so each equipe_emad_emap yields exactly one mob_emad_emap
        /// insert at its closing tag, with cnes_pai from the parent plus whichever ids had text.
        /// </summary>
        private void readEquipeEmadEmap(XmlTextReader reader, String idCnes)
        {
            Dictionary<String, Object> valores = new Dictionary<String, Object>();
            valores.Add("cnes_pai", idCnes);
            bool firstTime = false;
            while (reader.Read())
            {
                reader.MoveToElement();
                if (reader.Name == "equipe_emad_emap" && reader.NodeType == XmlNodeType.EndElement)
                {
                    if (!firstTime)
                    {
                        ModuleConnect.InsertSQLCE("mob_emad_emap", valores, Constantes.CONN_MOBILE);
                    }
                    return;
                }

                addValue(valores, reader, "id_equipe_emad");

                addValue(valores, reader, "id_equipe_emap");

            }
        }

        /// <summary>
        /// Inserts the mob_equipe row before its first paciente or dispositivo and keeps the
        /// returned row id; a team with neither is inserted at &lt;/equipe&gt;. Patients and
        /// devices are linked in different ways, as the two branches show.
        /// </summary>
        private void readEquipe(XmlTextReader reader, String idCnes)
        {
            Dictionary<String, Object> valores = new Dictionary<String, Object>();
            valores.Add("cnes_pai", idCnes);
            bool firstTime = false;
            long idRowBanco = 0;
            while (reader.Read())
            {
                reader.MoveToElement();
                if (reader.Name == "equipe" && reader.NodeType == XmlNodeType.EndElement)
                {
                    if (!firstTime)
                    {
                        idRowBanco = ModuleConnect.InsertSQLCE("mob_equipe", valores, Constantes.CONN_MOBILE);
                    }
                    return;
                }

                addValue(valores, reader, "nome_equipe");

                addValue(valores, reader, "tipo_equipe");

                addValue(valores, reader, "co_equipe");

                if (reader.Name == "paciente" && reader.NodeType != XmlNodeType.EndElement)
                {
                    if (!firstTime)
                    {
                        idRowBanco = ModuleConnect.InsertSQLCE("mob_equipe", valores, Constantes.CONN_MOBILE);
                        firstTime = true;
                    }
                    // Patients get the team's co_equipe text as id_equipe, matching the query in
                    // backupPacientes, along with the parent CNES number.
                    readPaciente(reader, idCnes, valores["co_equipe"].ToString());
                }
                else if (reader.Name == "dispositivo" && reader.NodeType != XmlNodeType.EndElement)
                {
                    if (!firstTime)
                    {
                        idRowBanco = ModuleConnect.InsertSQLCE("mob_equipe", valores, Constantes.CONN_MOBILE);
                        firstTime = true;
                    }
                    // Devices get the freshly inserted team row id as id_equipe, which replaces
                    // the id_equipe value stored in the file.
                    readDispositivo(reader, idCnes, idRowBanco.ToString(),valores["co_equipe"].ToString());
                }

            }
        }

        /// <summary>
        /// Seeds cnes_pai, id_equipe and co_equipe from the callers, then adds only serial_equip
        /// from the file. The file's own cnes_pai and id_equipe elements therefore never reach the
        /// insert.
        /// </summary>
        private void readDispositivo(XmlTextReader reader, String idCnes, String idEquipe, String co_equipe)
        {
            Dictionary<String, Object> valores = new Dictionary<String, Object>();
            valores.Add("cnes_pai", idCnes);
            valores.Add("id_equipe", idEquipe);
            valores.Add("co_equipe", co_equipe);

            bool firstTime = false;
            while (reader.Read())
            {
                reader.MoveToElement();
                if (reader.Name == "dispositivo" && reader.NodeType == XmlNodeType.EndElement)
                {
                    if (!firstTime)
                    {
                        ModuleConnect.InsertSQLCE("mob_dispositivo", valores, Constantes.CONN_MOBILE);
                    }
                    return;
                }

                addValue(valores, reader, "serial_equip");
            }
        }

        /// <summary>
        /// Inserts one info_paciente row through CONN_MOBILE_INFO_PAC at &lt;/paciente&gt;. cnes
        /// and id_equipe come from the caller; the file supplies the other nineteen fields.
        /// </summary>
        private void readPaciente(XmlTextReader reader, String idCnes, String idEquipe)
        {
            Dictionary<String, Object> valores = new Dictionary<String, Object>();
            valores.Add("cnes", idCnes);
            valores.Add("id_equipe", idEquipe);

            bool firstTime = false;
            while (reader.Read())
            {
                reader.MoveToElement();
                if (reader.Name == "paciente" && reader.NodeType == XmlNodeType.EndElement)
                {
                    if (!firstTime)
                    {
                        ModuleConnect.InsertSQLCE("info_paciente", valores, Constantes.CONN_MOBILE_INFO_PAC);
                    }
                    return;
                }

                addValue(valores, reader, "cns");

                addValue(valores, reader, "nome");

                addValue(valores, reader, "data_nascimento");

                addValue(valores, reader, "nacionalidade");

                addValue(valores, reader, "raca_cor");

                addValue(valores, reader, "etnia");

                addValue(valores, reader, "nome_mae");

                addValue(valores, reader, "nome_responsavel");

                addValue(valores, reader, "municipio_residencia");

                addValue(valores, reader, "uf");

                addValue(valores, reader, "cd_ibge_municipio");

                addValue(valores, reader, "cep");

                addValue(valores, reader, "endereco");

                addValue(valores, reader, "complemento");

                addValue(valores, reader, "tel_celular");

                addValue(valores, reader, "tel_contato");

                addValue(valores, reader, "sexo");

                addValue(valores, reader, "nu_prontuario");

                addValue(valores, reader, "dh_atualizacao");
            }
        }

        /// <summary>
        /// Stores the text of the current element under nodeName when the reader is on that
        /// element's start tag. It reads one node ahead, so on &lt;login&gt;abc&lt;/login&gt; it
        /// lands on the text node and stores login=abc, and the caller's next Read reaches
        /// &lt;/login&gt;. A self-closing element adds nothing. Dictionary.Add throws
        /// ArgumentException if the same name is stored twice for one row.
        /// </summary>
        private void addValue(Dictionary<String, Object> valores, XmlTextReader reader, String nodeName)
        {
            if (reader.Name == nodeName && reader.NodeType != XmlNodeType.EndElement)
            {
                if (!reader.IsEmptyElement)
                {
                    reader.Read();
                    reader.MoveToElement();
                    // An element written as <x></x> leaves the reader on its end tag here, so
                    // nothing is stored and the column is omitted from the insert.
                    if (reader.NodeType == XmlNodeType.Text && reader.HasValue)
                    {
                        valores.Add(nodeName, reader.Value);
                    }
                }
            }
        }
    }

}
