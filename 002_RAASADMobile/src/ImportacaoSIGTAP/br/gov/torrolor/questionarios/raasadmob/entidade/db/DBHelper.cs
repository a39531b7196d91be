/*
 * Copies SIGTAP reference tables between SQL Server Compact stores through ModuleConnect, and
 * reads the local configuration row. Rows enter the CACHE_SIGTAP store one at a time through the
 * insertValor methods. Each of these maps a positional string array onto a column-name array and
 * locks the instance, so rows from concurrent loaders go in one at a time.
 * realizaTransferenciaDados then initialises the CACHE_DESKTOP tables and runs eight copy steps.
 * Each step selects from CACHE_SIGTAP only the rows tied to procedures present in the
 * procedure-registro table, inserts them into CACHE_DESKTOP and reports progress to the form. The
 * static column arrays serve both paths, so their order and spelling must match the incoming
 * arrays and the source columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Data.SqlServerCe;
using RAASADMobile;
using RAASADMobile.Module;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;

namespace ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.db
{
    /// <summary>
    /// Holds table names and column lists in static fields. The SIGTAP methods go through
    /// ModuleConnect, and only getConfigParams reads through the per-instance dbOpenHelper.
    /// </summary>
    class DBHelper
    {
        /*
         * CLASSE UTILITARIA PARA PERSISTENCIA DE OBJETOS
         */

        //BASE DE DADOS
        public static string DB_NAME = "inquiry";
        public static int DB_VERSION = 5;

        //TABELAS
        public static string DB_TABLE_CONFIG = "config";
        /// <summary>
        /// getConfigParams walks this list by position, so the order id, last update, frequency,
        /// container update decides which field each value is parsed into. Reordering it would feed
        /// a date into int.Parse or the reverse.
        /// </summary>
        private static string[] COLS_TABLE_CONFIG = { "id", "dh_ultima_atualizacao", "frequencia_atualizacao", "dh_atualizacao_container" };

        public static string DB_TABLE_USER = "usuario";
        private static string[] COLS_TABLE_USER = { "id", "login", "senha", "dh_atualizacao" };

        public static string DB_TABLE_USER_CONTAINER = "user_container";
        private static string[] COLS_TABLE_USER_CONTAINER = { "id_usuario", "id_container" };

        public static string DB_TABLE_CONTAINER = "container";
        private static string[] COLS_TABLE_CONTAINER = { "id", "titulo", "obrigatorio", "tipo", "descricao", "ordem", "repetivel", "container_id", "estrutura" };

        public static string DB_TABLE_COMPONENTE = "componente";

        public static string DB_TABLE_INSTANCIA = "instancia";
        /// <summary>
        /// The same names appear in COLS_TB_LOCAL_FORM_INSTANCIA, except that the form list has no
        /// id column and adds the team, establishment, competence and equipment columns at the end.
        /// </summary>
        private static string[] COLS_TABLE_INSTANCIA = { "id", "id_server", "dh_criacao", "dh_alteracao", "enviado", "latitude", "longitude", "descricao", "identificacao", "status", "usuario_id", "container_id" };

        public static string DB_TABLE_VALOR = "valor";
        /// <summary>
        /// COLS_TB_LOCAL_FORM_VALOR is this list without id, in the same order after it.
        /// </summary>
        private static string[] COLS_TABLE_VALOR = { "id", "valor", "dh_criacao", "dh_alteracao", "linha", "instancia_id", "componente_id", "container_id", "container_repetivel_id", "titulo_container", "titulo_componente" };

        public static string DB_TABLE_STATUS = "status";
        private static string[] COLS_TABLE_STATUS = { "id_status", "dt_sinc", "qtd_questionarios" };

        //TABELAS QUESTIONARIO
        public static string DB_TABLE_LOCAL_FORM_INSTANCIA = "form_instancia";
        /// <summary>
        /// These lists are public while most table-column lists here are private, so code outside
        /// this class can build rows for the form tables from them.
        /// </summary>
        public static string[] COLS_TB_LOCAL_FORM_INSTANCIA = { "id_server", "dh_criacao", "dh_alteracao", "enviado", "latitude", "longitude", "descricao", "identificacao", "status", "usuario_id", "container_id", "co_equipe", "cnes", "competencia", "equipamento" };

        public static string DB_TABLE_LOCAL_FORM_VALOR = "form_valor";
        public static string[] COLS_TB_LOCAL_FORM_VALOR = { "valor", "dh_criacao", "dh_alteracao", "linha", "instancia_id", "componente_id", "container_id", "container_repetivel_id", "titulo_container", "titulo_componente" };

        //TABELAS SINCRONIZACAO COM O MEC
        public static string DB_TABLE_LOCAL_MOB_CNES = "mob_cnes";
        public static string[] COLS_TB_LOCAL_MOB_CNES = { "num_cnes", "descricao_cnes", "co_ibge", "uf", "municipio" };

        public static string DB_TABLE_LOCAL_MOB_DISPOSITIVO = "mob_dispositivo";
        public static string[] COLS_TB_LOCAL_MOB_DISPOSITIVO = { "cnes_pai", "id_equipe", "serial_equip", "co_equipe" };

        public static string DB_TABLE_LOCAL_MOB_EMAD_EMAP = "mob_emad_emap";
        public static string[] COLS_TB_LOCAL_MOB_EMAD_EMAP = { "id_equipe_emad", "id_equipe_emap", "cnes_pai" };

        public static string DB_TABLE_LOCAL_MOB_EQUIPE = "mob_equipe";
        public static string[] COLS_TB_LOCAL_MOB_EQUIPE = { "cnes_pai", "nome_equipe", "tipo_equipe", "co_equipe" };

        public static string DB_TABLE_LOCAL_USUARIO_LOCAL = "usuario_local";
        public static string[] COLS_TB_LOCAL_USUARIO_LOCAL = { "nome_completo", "email", "login", "senha" };

        public static string DB_TABLE_LOCAL_USUARIO_MOBILE = "usuario_mobile";
        public static string[] COLS_TB_LOCAL_USUARIO_MOBILE = { "nome_completo", "email", "login", "senha", "cns", "cbo" };

        public static string DB_TABLE_LOCAL_USUARIO_MOBILE_VINCULADO = "usuario_mobile_vinculado";
        public static string[] COLS_TB_LOCAL_USUARIO_MOBILE_VINCULADO = { "id_user_mobile", "serial_equip" };

        //TABELAS CACHE PACIENTE E CONFIGURACAO
        public static string DB_TABLE_CACHE_CONFIG = "config";
        /// <summary>
        /// DB_TABLE_CACHE_CONFIG, DB_TABLE_CACHE_CONTAINER and DB_TABLE_CACHE_STATUS hold the same
        /// table names as DB_TABLE_CONFIG, DB_TABLE_CONTAINER and DB_TABLE_STATUS. The cache column
        /// lists drop id, and the container one adds hidden.
        /// </summary>
        public static string[] COLS_TB_CACHE_CONFIG = { "dh_ultima_atualizacao", "frequencia_atualizacao", "dh_atualizacao_container" };

        public static string DB_TABLE_CACHE_CONTAINER = "container";
        public static string[] COLS_TB_CACHE_CONTAINER = { "titulo", "obrigatorio", "tipo", "descricao", "ordem", "repetivel", "container_id", "estrutura", "hidden" };

        public static string DB_TABLE_CACHE_INFO_APARELHO = "info_aparelho";
        public static string[] COLS_TB_CACHE_INFO_APARELHO = { "cnes", "competencia", "estabelecimento", "tipo_equipe", "subtipo_equipe", "equipe", "co_equipe", "serial", "cod_ibge", "municipio", "uf" };

        public static string DB_TABLE_CACHE_INFO_PACIENTE = "info_paciente";
        public static string[] COLS_TB_CACHE_INFO_PACIENTE = { "cns", "nome", "data_nascimento", "nacionalidade", "raca_cor", "etnia", "nome_mae", "nome_responsavel", "municipio_residencia", "uf", "cd_ibge_municipio", "cep", "endereco", "complemento", "tel_celular", "tel_contato", "sexo", "nu_prontuario", "cnes", "id_equipe", "dh_atualizacao" };

        public static string DB_TABLE_CACHE_STATUS = "status";
        public static string[] COLS_TB_CACHE_STATUS = { "id_status", "dt_sinc", "qtd_questionarios" };

        //SCRIPT DA TABELA CID
        public static String DB_TABLE_CID = "sigtap_cid";
        /// <summary>
        /// insertValorCid and carregaTabelaCID both index this list from 0. Its four names serve as
        /// dictionary keys, as the column names looked up in the source reader and as the
        /// destination column names, so a rename must hold in both stores.
        /// </summary>
        private static string[] COLS_TABLE_CID = { "co_cid", "no_cid", "tp_agravo", "tp_sexo" };
        /// <summary>
        /// co_cid is the primary key, so in a table built from this script each CID code may appear
        /// once.
        /// </summary>
        static String DB_CREATE_CID = "CREATE TABLE " + DB_TABLE_CID + " (co_cid TEXT PRIMARY KEY, no_cid TEXT, tp_agravo TEXT, tp_sexo TEXT)";

        //SCRIPT DA TABELA OCUPACAO
        public static String DB_TABLE_OCUPACAO = "sigtap_ocupacao";
        private static string[] COLS_TABLE_OCUPACAO = { "co_ocupacao", "no_ocupacao" };
        static String DB_CREATE_OCUPACAO = "CREATE TABLE " + DB_TABLE_OCUPACAO + " (co_ocupacao TEXT PRIMARY KEY, no_ocupacao TEXT);";

        //SCRIPT DA TABELA PROCEDIMENTO
        public static String DB_TABLE_PROCEDIMENTO = "sigtap_procedimento";
        /// <summary>
        /// Fifteen names, matching the fifteen Add calls in insertValorProcedimento and
        /// carregaTabelaProcedimento. Adding a column here means adding a call in both, or the new
        /// column is never copied.
        /// </summary>
        private static string[] COLS_TABLE_PROCEDIMENTO = { "co_procedimento", "no_procedimento", "tp_complexidade", "tp_sexo", "qt_maxima_execucao", "qt_dias_permanencia", "qt_pontos", "vl_idade_minima", "vl_idade_maxima",  "vl_sh", "vl_sa", "vl_sp", "co_financiamento", "co_rubrica", "dt_competencia" };
        /// <summary>
        /// The quantity and age columns are INTEGER and the value columns are NUMERIC, while the
        /// codes, names and competence are stored as TEXT.
        /// </summary>
        static String DB_CREATE_PROCEDIMENTO = "CREATE TABLE " + DB_TABLE_PROCEDIMENTO + " (co_procedimento TEXT PRIMARY KEY, no_procedimento TEXT, tp_complexidade TEXT, tp_sexo TEXT, qt_maxima_execucao INTEGER, " +
             " qt_dias_permanencia INTEGER, qt_pontos INTEGER, vl_idade_minima INTEGER, vl_idade_maxima INTEGER, "+
             "vl_sh NUMERIC, vl_sa NUMERIC,   vl_sp NUMERIC, co_financiamento INTEGER, co_rubrica NUMERIC, dt_competencia TEXT);";

        //SCRIPT DA TABELA PROCEDIMENTO CID
        public static String DB_TABLE_PROCEDIMENTO_CID = "sigtap_procedimento_cid";
        /// <summary>
        /// Unlike most of the SIGTAP column lists this one is public, so it can be read outside the
        /// class.
        /// </summary>
        public static string[] COLS_TABLE_PROCEDIMENTO_CID = { "co_procedimento", "co_cid", "st_principal", "dt_competencia" };
        /// <summary>
        /// The key is the pair (co_procedimento, co_cid), so one procedure may link to many CIDs
        /// but each pair once.
        /// </summary>
        static String DB_CREATE_PROCEDIMENTO_CID = "CREATE TABLE " + DB_TABLE_PROCEDIMENTO_CID + "(co_procedimento TEXT, co_cid TEXT, st_principal TEXT, dt_competencia TEXT, " +
            "PRIMARY KEY (co_procedimento, co_cid))";

        //SCRIPT DA TABELA PROCEDIMENTO OCUPACAO
        public static String DB_TABLE_PROCEDIMENTO_OCUPACAO = "sigtap_procedimento_ocupacao";
        private static string[] COLS_TABLE_PROCEDIMENTO_OCUPACAO = { "co_procedimento", "co_ocupacao", "dt_competencia" };
        /// <summary>
        /// Composite key (co_procedimento, co_ocupacao): each occupation is listed once per
        /// procedure.
        /// </summary>
        static String DB_CREATE_PROCEDIMENTO_OCUPACAO = "CREATE TABLE " + DB_TABLE_PROCEDIMENTO_OCUPACAO + "(co_procedimento TEXT, co_ocupacao TEXT, dt_competencia TEXT, " +
            "PRIMARY KEY (co_procedimento, co_ocupacao))";


        //SCRIPT DA TABELA PROCEDIMENTO REGISTRO
        public static String DB_TABLE_PROCEDIMENTO_REGISTRO = "sigtap_procedimento_registro";
        private static string[] COLS_TABLE_PROCEDIMENTO_REGISTRO = { "co_procedimento", "co_registro", "dt_competencia"};
        /// <summary>
        /// co_registro is INTEGER here, although the insert path hands it in as a string from the
        /// positional array.
        /// </summary>
        static String DB_CREATE_PROCEDIMENTO_REGISTRO = "CREATE TABLE " + DB_TABLE_PROCEDIMENTO_REGISTRO + "(co_procedimento TEXT, co_registro INTEGER, dt_competencia TEXT, " +
            "PRIMARY KEY (co_procedimento, co_registro))";

        //SCRIPT DA TABELA PROCEDIMENTO SERVICO
        public static String DB_TABLE_PROCEDIMENTO_SERVICO = "sigtap_procedimento_servico";
        private static string[] COLS_TABLE_PROCEDIMENTO_SERVICO = { "co_procedimento", "co_servico", "co_classificacao", "dt_competencia" };
        /// <summary>
        /// The key covers three columns, so the same procedure and service may repeat with
        /// different classifications.
        /// </summary>
        static String DB_CREATE_PROCEDIMENTO_SERVICO = "CREATE TABLE " + DB_TABLE_PROCEDIMENTO_SERVICO + "(co_procedimento TEXT, co_servico TEXT, co_classificacao TEXT, dt_competencia TEXT, " +
            "PRIMARY KEY (co_procedimento, co_servico, co_classificacao))";

        //SCRIPT DA TABELA SERVICO CLASSIFICACAO
        public static String DB_TABLE_SERVICO_CLASSIFICACAO = "sigtap_servico_classificacao";
        private static string[] COLS_TABLE_SERVICO_CLASSIFICACAO = { "co_servico", "co_classificacao", "no_classificacao", "dt_competencia" };
        /// <summary>
        /// Keyed by service plus classification, matching the pair that sigtap_procedimento_servico
        /// carries.
        /// </summary>
        static String DB_CREATE_SERVICO_CLASSIFICACAO = "CREATE TABLE " + DB_TABLE_SERVICO_CLASSIFICACAO + "(co_servico TEXT, co_classificacao TEXT, no_classificacao TEXT, dt_competencia TEXT, "+
            "PRIMARY KEY (co_servico, co_classificacao))";

        //SCRIPT DA TABELA SERVICO
        public static String DB_TABLE_SERVICO = "sigtap_servico";
        private static string[] COLS_TABLE_SERVICO = {"co_servico", "no_servico", "dt_competencia"};
        /// <summary>
        /// Single-column key on co_servico.
        /// </summary>
        static String DB_CREATE_SERVICO = "CREATE TABLE " + DB_TABLE_SERVICO + "(co_servico TEXT PRIMARY KEY, no_servico TEXT, dt_competencia TEXT)";

        /// <summary>
        /// Shared instance returned by both getInstance overloads; once set it is never replaced in
        /// this class.
        /// </summary>
        private static DBHelper db = null;

        /// <summary>
        /// Used only by getConfigParams; the SIGTAP methods go through ModuleConnect instead.
        /// </summary>
        public DBOpenHelper dbOpenHelper = null;
        /// <summary>
        /// The path is handed straight to DBOpenHelper, so an instance made through getInstance()
        /// carries an empty path.
        /// </summary>
        public DBHelper(string arquivoBancoSQLite)
        {
            dbOpenHelper = new DBOpenHelper(arquivoBancoSQLite);
        }

        // The loader threads ask for the instance at once: only one may create it, so that all of
        // them lock on the same object.
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static DBHelper getInstance()
        {
            // The Synchronized attribute on a static method locks on the type, so two threads
            // cannot both see null here and build two instances.
            if (db == null)
            {
                db = new DBHelper("");
            }

            return db;
        }

        /// <summary>
        /// Whichever overload runs first fixes the instance, so a path passed in later is ignored.
        /// Calling getInstance() first leaves the empty path in place even if a real file is passed
        /// afterwards. This overload does a plain check-then-create.
        /// </summary>
        public static DBHelper getInstance(string arquivoBancoSQLite)
        {
            if (db == null)
            {
                db = new DBHelper(arquivoBancoSQLite);
            }

            return db;
        }
        /// <summary>
        /// Runs ModuleConnect's SIGTAP table setup against CACHE_SIGTAP, the same store every
        /// insertValor method writes to.
        /// </summary>
        public void iniciaTabelasSigtap()
        {
            ModuleConnect.IniciaTabelasSIGTAP(ModuleConnect.CACHE_SIGTAP);
        }

        /// <summary>
        /// Expects colunas in the order co_cid, no_cid, tp_agravo, tp_sexo. Entries past the fourth
        /// are ignored, and an array shorter than four throws IndexOutOfRangeException before
        /// anything is inserted.
        /// </summary>
        public void insertValorCid(string[] colunas)
        {
            // Locking the instance makes rows from concurrent loader threads reach InsertSQLCE one
            // at a time.
            lock (this)
            {
                int index = 0;

                Dictionary<String, Object> row = new Dictionary<String, Object>();
                // Arguments are evaluated left to right, so the key is read with index 0, then
                // colunas[0] is read and index becomes 1. Key and value therefore always share a
                // position: the next call pairs COLS_TABLE_CID[1] with colunas[1].
                row.Add(COLS_TABLE_CID[index], colunas[index++]);
                row.Add(COLS_TABLE_CID[index], colunas[index++]);
                row.Add(COLS_TABLE_CID[index], colunas[index++]);
                row.Add(COLS_TABLE_CID[index], colunas[index++]); 

                // The row dictionary is keyed by column name, so InsertSQLCE receives names rather
                // than positions.
                ModuleConnect.InsertSQLCE(DB_TABLE_CID, row, ModuleConnect.CACHE_SIGTAP);
            }
        }

        /// <summary>
        /// Needs four entries in the order procedure code, CID code, principal flag, competence.
        /// The pair must be new under the table's two-column key.
        /// </summary>
        public void insertValorProcedimentoCid(string[] colunas)
        {
            lock (this)
            {
                int index = 0;

                Dictionary<String, Object> row = new Dictionary<String, Object>();
                row.Add(COLS_TABLE_PROCEDIMENTO_CID[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO_CID[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO_CID[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO_CID[index], colunas[index++]);


                ModuleConnect.InsertSQLCE(DB_TABLE_PROCEDIMENTO_CID, row, ModuleConnect.CACHE_SIGTAP);
            }
        }

        /// <summary>
        /// Only the first two entries, code and name, are read.
        /// </summary>
        public void insertValorOcupacao(string[] colunas)
        {
            lock (this)
            {
                int index = 0;

                Dictionary<String, Object> row = new Dictionary<String, Object>();
                row.Add(COLS_TABLE_OCUPACAO[index], colunas[index++]);
                row.Add(COLS_TABLE_OCUPACAO[index], colunas[index++]);

                ModuleConnect.InsertSQLCE(DB_TABLE_OCUPACAO, row, ModuleConnect.CACHE_SIGTAP);
            }

        }

        /// <summary>
        /// Needs at least fifteen entries in the order of COLS_TABLE_PROCEDIMENTO. Numeric columns
        /// arrive as strings and are passed on unchanged in the dictionary.
        /// </summary>
        public void insertValorProcedimento(string[] colunas)
        {
            lock (this)
            {
                int index = 0;

                Dictionary<String, Object> row = new Dictionary<String, Object>();
                row.Add(COLS_TABLE_PROCEDIMENTO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO[index], colunas[index++]);


                ModuleConnect.InsertSQLCE(DB_TABLE_PROCEDIMENTO, row, ModuleConnect.CACHE_SIGTAP);
            }
        }

        /// <summary>
        /// Reads three entries: procedure, occupation and competence.
        /// </summary>
        public void insertValorProcedimentoOcupacao(string[] colunas)
        {

            lock (this)
            {
                int index = 0;
                Dictionary<String, Object> row = new Dictionary<String, Object>();

                row.Add(COLS_TABLE_PROCEDIMENTO_OCUPACAO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO_OCUPACAO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO_OCUPACAO[index], colunas[index++]);

                ModuleConnect.InsertSQLCE(DB_TABLE_PROCEDIMENTO_OCUPACAO, row, ModuleConnect.CACHE_SIGTAP);
            }

        }

        /// <summary>
        /// Reads three entries: procedure, registro code and competence. The copy steps below use
        /// this table as their filter.
        /// </summary>
        public void insertValorProcedimentoRegistro(string[] colunas)
        {
            lock (this)
            {
                int index = 0;
                Dictionary<String, Object> row = new Dictionary<String, Object>();

                row.Add(COLS_TABLE_PROCEDIMENTO_REGISTRO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO_REGISTRO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO_REGISTRO[index], colunas[index++]);

                ModuleConnect.InsertSQLCE(DB_TABLE_PROCEDIMENTO_REGISTRO, row, ModuleConnect.CACHE_SIGTAP);
            }

        }

        /// <summary>
        /// Reads four entries; the first three form the table key.
        /// </summary>
        public void insertValorProcedimentoServico(string[] colunas)
        {
            lock (this)
            {
                int index = 0;
                Dictionary<String, Object> row = new Dictionary<String, Object>();

                row.Add(COLS_TABLE_PROCEDIMENTO_SERVICO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO_SERVICO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO_SERVICO[index], colunas[index++]);
                row.Add(COLS_TABLE_PROCEDIMENTO_SERVICO[index], colunas[index++]);

                ModuleConnect.InsertSQLCE(DB_TABLE_PROCEDIMENTO_SERVICO, row, ModuleConnect.CACHE_SIGTAP);
            }
        }


        /// <summary>
        /// Reads service, classification, name and competence in that order.
        /// </summary>
        public void insertValorServicoClassificacao(string[] colunas)
        {
            lock (this)
            {
                int index = 0;
                Dictionary<String, Object> row = new Dictionary<String, Object>();

                row.Add(COLS_TABLE_SERVICO_CLASSIFICACAO[index], colunas[index++]);
                row.Add(COLS_TABLE_SERVICO_CLASSIFICACAO[index], colunas[index++]);
                row.Add(COLS_TABLE_SERVICO_CLASSIFICACAO[index], colunas[index++]);
                row.Add(COLS_TABLE_SERVICO_CLASSIFICACAO[index], colunas[index++]);

                ModuleConnect.InsertSQLCE(DB_TABLE_SERVICO_CLASSIFICACAO, row, ModuleConnect.CACHE_SIGTAP);
            }
        }

        /// <summary>
        /// Reads code, name and competence.
        /// </summary>
        public void insertValorServico(string[] colunas)
        {
            lock (this)
            {
                int index = 0;
                Dictionary<String, Object> row = new Dictionary<String, Object>();

                row.Add(COLS_TABLE_SERVICO[index], colunas[index++]);
                row.Add(COLS_TABLE_SERVICO[index], colunas[index++]);
                row.Add(COLS_TABLE_SERVICO[index], colunas[index++]);

                ModuleConnect.InsertSQLCE(DB_TABLE_SERVICO, row, ModuleConnect.CACHE_SIGTAP);
            }
        }

        /// <summary>
        /// Copies the filtered SIGTAP data from CACHE_SIGTAP into CACHE_DESKTOP and moves the
        /// form's progress bar after each of the eight tables. It does not return until all eight
        /// are done, so it should run off the form's own thread.
        /// </summary>
        public void realizaTransferenciaDados(string arquivoDestino, FormPrincipal painelImportacao)
        {
            // The helper built here is handed to every copy step; the inserts themselves go
            // through ModuleConnect with CACHE_DESKTOP.
            DBOpenHelper dbOpenDestino = new DBOpenHelper(arquivoDestino);
            // The destination tables are set up before any copy step inserts into them.
            ModuleConnect.IniciaTabelasSIGTAP(ModuleConnect.CACHE_DESKTOP);

            // Progress is atual * 100 / total in integer arithmetic, with atual read before the
            // increment: 1*100/8 gives 12, then 25, 37, 50, 62, 75 and 87.
            int total = 8;
            int atual = 1;
            // Each step reads from CACHE_SIGTAP independently, so the order only affects which
            // tables exist in CACHE_DESKTOP if a step throws partway through.
            carregaTabelaProcedimento(dbOpenDestino);
            // Invoke hands the percentage to the form's setCargaProgress rather than calling it
            // directly from this method.
            painelImportacao.Invoke(new Action<int>(painelImportacao.setCargaProgress), atual++ * 100 / total);
            carregaTabelaOcupacao(dbOpenDestino);
            painelImportacao.Invoke(new Action<int>(painelImportacao.setCargaProgress), atual++ * 100 / total);
            carregaTabelaProcedimentoOcupacao(dbOpenDestino);
            painelImportacao.Invoke(new Action<int>(painelImportacao.setCargaProgress), atual++ * 100 / total);
            carregaTabelaServico(dbOpenDestino);
            painelImportacao.Invoke(new Action<int>(painelImportacao.setCargaProgress), atual++ * 100 / total);
            carregaTabelaCID(dbOpenDestino);
            painelImportacao.Invoke(new Action<int>(painelImportacao.setCargaProgress), atual++ * 100 / total);
            carregaTabelaProcedimentoCid(dbOpenDestino);
            painelImportacao.Invoke(new Action<int>(painelImportacao.setCargaProgress), atual++ * 100 / total);
            carregaTabelaProcedimentoServico(dbOpenDestino);
            painelImportacao.Invoke(new Action<int>(painelImportacao.setCargaProgress), atual++ * 100 / total);
            carregaTabelaServicoClassificacao(dbOpenDestino);
            // The last step reports a literal 100, because 8*100/8 is never computed.
            painelImportacao.Invoke(new Action<int>(painelImportacao.setCargaProgress), 100);
        }


        /// <summary>
        /// Copies each service that some registro-listed procedure uses. The join repeats a service
        /// once per matching procedure and registro row, and GROUP BY over all three selected
        /// columns collapses those repeats. For example, a procedure with two registro rows and one
        /// service yields two joined rows but one output row.
        /// </summary>
        private void carregaTabelaServico(DBOpenHelper dbOpenDestino)
        {
            // SIGTAP_SERVICO

            string qry =
                @"SELECT        servico.co_servico, servico.no_servico, servico.dt_competencia
FROM            SIGTAP_PROCEDIMENTO_REGISTRO AS reg INNER JOIN
                         SIGTAP_PROCEDIMENTO_SERVICO AS proservico ON reg.co_procedimento = proservico.co_procedimento INNER JOIN
                         SIGTAP_SERVICO AS servico ON proservico.co_servico = servico.co_servico
GROUP BY servico.co_servico, servico.no_servico, servico.dt_competencia";
            // Reads from CACHE_SIGTAP; the matching insert below writes to CACHE_DESKTOP.
            SqlCeDataReader reader = ModuleConnect.ReadSQLCE(qry, ModuleConnect.CACHE_SIGTAP);

            //TRATAR AS COLUNAS SOLICITADAS
            while (reader.Read())
            {
                int index = 0;
                Dictionary<String, Object> row = new Dictionary<String, Object>();

                // Values are fetched by column name through GetOrdinal, so the SELECT list order
                // need not match COLS_TABLE_SERVICO. The names must still appear in the result, or
                // GetOrdinal throws.
                row.Add(COLS_TABLE_SERVICO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_SERVICO[index++])));
                row.Add(COLS_TABLE_SERVICO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_SERVICO[index++])));
                row.Add(COLS_TABLE_SERVICO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_SERVICO[index++])));

                // One InsertSQLCE call per source row, with no batching.
                ModuleConnect.InsertSQLCE(DB_TABLE_SERVICO, row, ModuleConnect.CACHE_DESKTOP);
            }

            // Disposed only after the loop finishes.
            reader.Dispose();
        }


        /// <summary>
        /// Copies procedure-CID links whose procedure appears in the registro table. GROUP BY drops
        /// the repeats the join produces when a procedure has several registro rows.
        /// </summary>
        private void carregaTabelaProcedimentoCid(DBOpenHelper dbOpenDestino)
        {
            // SIGTAP_PROCEDIMENTO_CID

            String qry = @"SELECT        proccid.co_procedimento, proccid.co_cid, proccid.st_principal, proccid.dt_competencia
FROM            SIGTAP_PROCEDIMENTO_CID AS proccid INNER JOIN
                         SIGTAP_PROCEDIMENTO_REGISTRO AS reg ON proccid.co_procedimento = reg.co_procedimento
GROUP BY proccid.co_cid, proccid.co_procedimento, proccid.st_principal, proccid.dt_competencia";
            // The GROUP BY lists co_cid before co_procedimento, but grouping order does not change
            // which rows come back.
            SqlCeDataReader reader = ModuleConnect.ReadSQLCE(qry, ModuleConnect.CACHE_SIGTAP);

            //TRATAR AS COLUNAS SOLICITADAS
            while (reader.Read())
            {
                int index = 0;
                Dictionary<String, Object> row = new Dictionary<String, Object>();

                // Lookup by name keeps each value aligned with its key even though the SELECT and
                // GROUP BY orders differ.
                row.Add(COLS_TABLE_PROCEDIMENTO_CID[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO_CID[index++])));
                row.Add(COLS_TABLE_PROCEDIMENTO_CID[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO_CID[index++])));
                row.Add(COLS_TABLE_PROCEDIMENTO_CID[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO_CID[index++])));
                row.Add(COLS_TABLE_PROCEDIMENTO_CID[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO_CID[index++])));

                ModuleConnect.InsertSQLCE(DB_TABLE_PROCEDIMENTO_CID, row, ModuleConnect.CACHE_DESKTOP);
            }

            reader.Dispose();
        }


        /// <summary>
        /// Copies the classifications of every service used by a registro-listed procedure. The
        /// join runs through the procedure-service table, so a classification is included whenever
        /// its service is used, even if that procedure uses a different classification of the
        /// service.
        /// </summary>
        private void carregaTabelaServicoClassificacao(DBOpenHelper dbOpenDestino)
        {
            // SIGTAP_SERVICO_CLASSIFICACAO


            String qry = @"SELECT        servclass.co_servico, servclass.co_classificacao, servclass.dt_competencia, servclass.no_classificacao
FROM            SIGTAP_PROCEDIMENTO_SERVICO AS serv INNER JOIN
                         SIGTAP_PROCEDIMENTO_REGISTRO AS reg ON serv.co_procedimento = reg.co_procedimento INNER JOIN
                         SIGTAP_SERVICO_CLASSIFICACAO AS servclass ON serv.co_servico = servclass.co_servico
GROUP BY servclass.co_servico, servclass.co_classificacao, servclass.dt_competencia, servclass.no_classificacao";
            // The SELECT returns dt_competencia before no_classificacao, which is the reverse of
            // COLS_TABLE_SERVICO_CLASSIFICACAO.
            SqlCeDataReader reader = ModuleConnect.ReadSQLCE(qry, ModuleConnect.CACHE_SIGTAP);

            //TRATAR AS COLUNAS SOLICITADAS
            while (reader.Read())
            {
                int index = 0;
                Dictionary<String, Object> row = new Dictionary<String, Object>();

                // Because of the name lookup, no_classificacao still lands under its own key
                // despite the swapped SELECT order.
                row.Add(COLS_TABLE_SERVICO_CLASSIFICACAO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_SERVICO_CLASSIFICACAO[index++])));
                row.Add(COLS_TABLE_SERVICO_CLASSIFICACAO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_SERVICO_CLASSIFICACAO[index++])));
                row.Add(COLS_TABLE_SERVICO_CLASSIFICACAO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_SERVICO_CLASSIFICACAO[index++])));
                row.Add(COLS_TABLE_SERVICO_CLASSIFICACAO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_SERVICO_CLASSIFICACAO[index++])));

                ModuleConnect.InsertSQLCE(DB_TABLE_SERVICO_CLASSIFICACAO, row, ModuleConnect.CACHE_DESKTOP);
            }

            reader.Dispose();
        }

        /// <summary>
        /// Copies procedure-service-classification rows for registro-listed procedures, grouped to
        /// remove the repeats the join creates.
        /// </summary>
        private void carregaTabelaProcedimentoServico(DBOpenHelper dbOpenDestino)
        {
            // SIGTAP_PROCEDIMENTO_SERVICO


            string qry = @"SELECT        procserv.co_procedimento, procserv.co_servico, procserv.co_classificacao, procserv.dt_competencia
FROM            SIGTAP_PROCEDIMENTO_SERVICO AS procserv INNER JOIN
                         SIGTAP_PROCEDIMENTO_REGISTRO AS reg ON procserv.co_procedimento = reg.co_procedimento
GROUP BY procserv.co_procedimento, procserv.co_servico, procserv.co_classificacao, procserv.dt_competencia";
            // Same read-then-insert pattern as the other copy steps: read from CACHE_SIGTAP, write
            // each row to CACHE_DESKTOP.
            SqlCeDataReader reader = ModuleConnect.ReadSQLCE(qry, ModuleConnect.CACHE_SIGTAP);

            //TRATAR AS COLUNAS SOLICITADAS
            while (reader.Read())
            {
                int index = 0;
                Dictionary<String, Object> row = new Dictionary<String, Object>();

                row.Add(COLS_TABLE_PROCEDIMENTO_SERVICO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO_SERVICO[index++])));
                row.Add(COLS_TABLE_PROCEDIMENTO_SERVICO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO_SERVICO[index++])));
                row.Add(COLS_TABLE_PROCEDIMENTO_SERVICO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO_SERVICO[index++])));
                row.Add(COLS_TABLE_PROCEDIMENTO_SERVICO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO_SERVICO[index++])));

                ModuleConnect.InsertSQLCE(DB_TABLE_PROCEDIMENTO_SERVICO, row, ModuleConnect.CACHE_DESKTOP);
            }

            reader.Dispose();
        }

        /// <summary>
        /// Copies procedure-occupation links, limited to procedures present in the registro table.
        /// </summary>
        private void carregaTabelaProcedimentoOcupacao(DBOpenHelper dbOpenDestino)
        {
            // SIGTAP_PROCEDIMENTO_OCUPACAO


            string qry = @"SELECT        prococup.co_procedimento, prococup.co_ocupacao, prococup.dt_competencia
FROM            SIGTAP_PROCEDIMENTO_OCUPACAO AS prococup INNER JOIN
                         SIGTAP_PROCEDIMENTO_REGISTRO AS reg ON prococup.co_procedimento = reg.co_procedimento
GROUP BY prococup.co_procedimento, prococup.co_ocupacao, prococup.dt_competencia";
            // GROUP BY over all three columns keeps one row per link even when the procedure has
            // several registro entries.
            SqlCeDataReader reader = ModuleConnect.ReadSQLCE(qry, ModuleConnect.CACHE_SIGTAP);

            //TRATAR AS COLUNAS SOLICITADAS
            while (reader.Read())
            {
                int index = 0;
                Dictionary<String, Object> row = new Dictionary<String, Object>();

                row.Add(COLS_TABLE_PROCEDIMENTO_OCUPACAO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO_OCUPACAO[index++])));
                row.Add(COLS_TABLE_PROCEDIMENTO_OCUPACAO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO_OCUPACAO[index++])));
                row.Add(COLS_TABLE_PROCEDIMENTO_OCUPACAO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO_OCUPACAO[index++])));

                ModuleConnect.InsertSQLCE(DB_TABLE_PROCEDIMENTO_OCUPACAO, row, ModuleConnect.CACHE_DESKTOP);
            }

            reader.Dispose();
        }

        /// <summary>
        /// Copies occupations reachable from a registro-listed procedure through the
        /// procedure-occupation table. The join repeats an occupation once per such link, and GROUP
        /// BY reduces it to one row.
        /// </summary>
        private void carregaTabelaOcupacao(DBOpenHelper dbOpenDestino)
        {
            //SIGTAP_OCUPACAO
            string qry = @"SELECT        ocup.co_ocupacao, ocup.no_ocupacao
FROM            SIGTAP_OCUPACAO AS ocup INNER JOIN
                         SIGTAP_PROCEDIMENTO_OCUPACAO AS prococup ON ocup.co_ocupacao = prococup.co_ocupacao INNER JOIN
                         SIGTAP_PROCEDIMENTO_REGISTRO AS reg ON prococup.co_procedimento = reg.co_procedimento
GROUP BY ocup.co_ocupacao, ocup.no_ocupacao";
            // Only co_ocupacao and no_ocupacao are selected, which matches the two names read
            // below.
            SqlCeDataReader reader = ModuleConnect.ReadSQLCE(qry, ModuleConnect.CACHE_SIGTAP);

            while (reader.Read())
            {
                int index = 0;
                Dictionary<String, Object> row = new Dictionary<String, Object>();

                        //co_ocupacao
                row.Add(COLS_TABLE_OCUPACAO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_OCUPACAO[index++])));
                        //no_ocupacao
                row.Add(COLS_TABLE_OCUPACAO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_OCUPACAO[index++])));

                ModuleConnect.InsertSQLCE(DB_TABLE_OCUPACAO, row, ModuleConnect.CACHE_DESKTOP);
            }

            reader.Dispose();
        }

        /// <summary>
        /// Selects whole CID rows whose code appears in a procedure-CID link of a registro-listed
        /// procedure. Because the filter is an IN subquery and not a join, each CID comes back at
        /// most once without grouping.
        /// </summary>
        private void carregaTabelaCID(DBOpenHelper dbOpenDestino)
        {
            // SIGTAP_CID
			String qry = 
			@"select * from sigtap_cid cid
                                where cid.co_cid in (
                                    select distinct(proccid.co_cid) from sigtap_procedimento_cid proccid,
                                        sigtap_procedimento_registro reg       
                                        where reg.co_procedimento = proccid.co_procedimento)";
            // SELECT * may return extra columns; only the four named in COLS_TABLE_CID are copied.
            SqlCeDataReader reader = ModuleConnect.ReadSQLCE(qry, ModuleConnect.CACHE_SIGTAP);

            while (reader.Read())
            {
                int index = 0;
                Dictionary<String, Object> row = new Dictionary<String, Object>();

                //co_cid
                row.Add(COLS_TABLE_CID[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_CID[index++])));
                        //no_cid
                row.Add(COLS_TABLE_CID[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_CID[index++])));

                //tp_agravo
                row.Add(COLS_TABLE_CID[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_CID[index++])));
                //tp_sexo
                row.Add(COLS_TABLE_CID[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_CID[index++])));

                ModuleConnect.InsertSQLCE(DB_TABLE_CID, row, ModuleConnect.CACHE_DESKTOP);
            }

            reader.Dispose();
        }


        /// <summary>
        /// Copies the procedures that have registro entries, taking every column through
        /// SIGTAP_PROCEDIMENTO.* and reading back the fifteen named in COLS_TABLE_PROCEDIMENTO.
        /// </summary>
        private void carregaTabelaProcedimento(DBOpenHelper dbOpenDestino)
        {
            // SIGTAP_PROCEDIMENTO

            SqlCeDataReader reader = ModuleConnect.ReadSQLCE(
                @"SELECT SIGTAP_PROCEDIMENTO.* FROM SIGTAP_PROCEDIMENTO INNER JOIN SIGTAP_PROCEDIMENTO_REGISTRO 
                                                            ON SIGTAP_PROCEDIMENTO.co_procedimento = SIGTAP_PROCEDIMENTO_REGISTRO.co_procedimento",ModuleConnect.CACHE_SIGTAP
                                                               );
            //TRATAR AS COLUNAS SOLICITADAS
            while (reader.Read())
            {
                // index climbs from 0 to 15 across the Add calls, one column per call.
                int index = 0;
                Dictionary<String, Object> row = new Dictionary<String, Object>();

                // Each Add pairs the name at index with the reader value under that same name,
                // before index moves on.
                row.Add(COLS_TABLE_PROCEDIMENTO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO[index++])));
                row.Add(COLS_TABLE_PROCEDIMENTO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO[index++])));
                //Tipo Complexidade");
                row.Add(COLS_TABLE_PROCEDIMENTO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO[index++])));
                //"Sexo");
                row.Add(COLS_TABLE_PROCEDIMENTO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO[index++])));
                //"Qtd Maxima Execucao");
                row.Add(COLS_TABLE_PROCEDIMENTO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO[index++])));
                //"Qtd Dias Permanencia");
                row.Add(COLS_TABLE_PROCEDIMENTO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO[index++])));
                //"Qtd Pontos");
                row.Add(COLS_TABLE_PROCEDIMENTO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO[index++])));
                //"Idade Minima");
                row.Add(COLS_TABLE_PROCEDIMENTO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO[index++])));
                //"Idade Maxima");
                row.Add(COLS_TABLE_PROCEDIMENTO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO[index++])));
                //"SH");
                row.Add(COLS_TABLE_PROCEDIMENTO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO[index++])));
                //"SA");
                row.Add(COLS_TABLE_PROCEDIMENTO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO[index++])));
                //"SP");
                row.Add(COLS_TABLE_PROCEDIMENTO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO[index++])));
                //"co_financiamento");
                row.Add(COLS_TABLE_PROCEDIMENTO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO[index++])));
                //"co_rubrica");
                row.Add(COLS_TABLE_PROCEDIMENTO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO[index++])));
                //"dt_competencia");
                row.Add(COLS_TABLE_PROCEDIMENTO[index], reader.GetValue(reader.GetOrdinal(COLS_TABLE_PROCEDIMENTO[index++])));
                // The dictionary holds all fifteen columns when it reaches InsertSQLCE.
                ModuleConnect.InsertSQLCE(DB_TABLE_PROCEDIMENTO, row, ModuleConnect.CACHE_DESKTOP);
            }
            // The reader is released only after every row has been inserted.
            reader.Dispose();
        }

        /*
         * CARREGA CONFIGURACOES DE ACESSO
         * */
        public ConfigVO getConfigParams()
        {
            // Stays null if the config table has no rows, so callers receive null in that case.
            ConfigVO configVO = null;

            // The query goes through this instance's dbOpenHelper, whose path was fixed when the
            // singleton was created.
            DataTable dt = dbOpenHelper.GetDataTable("select * from " + DB_TABLE_CONFIG);
            // Only the first row is used: both exits from the loop body are break statements.
            foreach (DataRow dr in dt.Rows)
            {
                configVO = new ConfigVO();
                int index = 0;
                // id must hold an integer. A DBNull becomes an empty string through ToString, and
                // int.Parse then throws FormatException.
                configVO.id = int.Parse(dr[COLS_TABLE_CONFIG[index++]].ToString());

                // index is now 1, pointing at dh_ultima_atualizacao.
                Object value = dr[COLS_TABLE_CONFIG[index++]];
                if (!(value is DBNull))
                {
                    // ParseExact accepts only the text pattern year-month-day, a space, then
                    // 24-hour hours:minutes:seconds. Anything else, such as a value without
                    // seconds, throws FormatException. The invariant culture keeps the result
                    // independent of machine settings.
                    configVO.dhUltimaAtualizacao = DateTime.ParseExact(value.ToString(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                }

                // A DBNull frequency leaves frequenciaAtualizacao at its default instead of
                // failing.
                Object fre = dr[COLS_TABLE_CONFIG[index++]];
                if (!(fre is DBNull))
                {
                    // Non-null values must be integer text, or int.Parse throws.
                    configVO.frequenciaAtualizacao = int.Parse(fre.ToString());
                }


                // ToString turns DBNull into an empty string, so a missing value and empty text
                // are handled the same way by the check below.
                String valueDev = dr[COLS_TABLE_CONFIG[index++]].ToString();
                // On an empty value the method returns the object with id, last update and
                // frequency already filled, and dhAtualizacaoContainer left at its default.
                if (String.IsNullOrEmpty(valueDev))
                    break;
                // Uses the same exact pattern as the last-update column and throws on any other
                // layout.
                configVO.dhAtualizacaoContainer = DateTime.ParseExact(valueDev, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);


                // Stops after the first row, so any further config rows are never read.
                break;

            }

            // Either null when there were no rows, or the object built from the first row.
            return configVO;
        }


    }
}
