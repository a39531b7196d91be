/*
 * Persists and reads local records through a DBOpenHelper: users and their container links,
 * containers whose structure is stored as UTF-8 XML bytes, instances with their valor rows,
 * patient and device info, config, a status row and code tables searched with LIKE. Writers build
 * a column-to-value Dictionary and call Insert or Update with a hand-built where clause. Readers
 * call GetDataTable and map each DataRow to a VO by walking a private COLS_* array with a running
 * index. Callers share the lazy instance from getInstance. Saving an instance or a valor calls
 * liberaStatus, which moves status 1 or 3 to 2.
 */
using System;
using System.Collections.Generic;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.usuario;
using System.Data;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.container;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.sigtap;
using System.Text;
using System.Globalization;

namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade {
    public class DBHelper {
        /// <summary>
        /// Table names concatenated into most of the SQL below. A few queries spell the table name
        /// literally instead: valor in the listing join, sigtap_servico_classificacao,
        /// sigtap_procedimento_raasad and sigtap_procedimento_cid. Renaming a constant does not
        /// reach those queries.
        /// </summary>
        public static String DB_NAME = "inquiry";
        public static string DB_TABLE_CONFIG = "config";
        public static string DB_TABLE_USER = "usuario";
        public static string DB_TABLE_USER_CONTAINER = "user_container";
        public static string DB_TABLE_CONTAINER = "container";
        public static string DB_TABLE_COMPONENTE = "componente";
        public static string DB_TABLE_INSTANCIA = "instancia";
        public static string DB_TABLE_VALOR = "valor";
        public static string DB_TABLE_STATUS = "status";
        public static string DB_TABLE_INFO_APARELHO = "info_aparelho";
        public static string DB_TABLE_INFO_PACIENTE = "info_paciente";
        public static string DB_TABLE_SIGTAP_PROCEDIMENTO_RAASAD = "sigtap_procedimento_raasad";
        public static string DB_TABLE_SIGTAP_CID = "sigtap_cid";
        public static string DB_TABLE_SIGTAP_OCUPACAO = "sigtap_ocupacao";
        public static string DB_TABLE_SIGTAP_SERVICO = "sigtap_servico";
        public static string DB_TABLE_SIGTAP_PROCEDIMENTO = "sigtap_procedimento";
        public static string DB_TABLE_SERVICO_CLASSIFICACAO = "sigtap_servico_classificacao";
        public static string DB_TABLE_SGAS_NACIONALIDADE = "sgas_nacionalidade";
        public static string DB_TABLE_SGAS_TRIBO_INDIGENA = "sgas_tribo_indigena";
        
        public static int DB_VERSION = 5;

        /// <summary>
        /// Column lists per table. Readers fetch fields by name as row[COLS_X[i++]], so each
        /// array's order must match the order in which a reader assigns fields. Reordering an entry
        /// changes which VO field gets which column, while the column order of the SELECT itself
        /// does not matter. Writers using Array.IndexOf(array, name) simply get the name back, and
        /// a name missing from the array gives index -1 and an exception.
        /// </summary>
        private static String[] COLS_TABLE_CONFIG = { "id" , "dh_ultima_atualizacao" , "frequencia_atualizacao" , "dh_atualizacao_container" };
        private static String[] COLS_TABLE_USER = { "id" , "login" , "senha" , "dh_atualizacao", "cns", "data_nascimento", "cbo", "ultimo_logado" };
        private static String[] COLS_TABLE_USER_CONTAINER = { "id_usuario" , "id_container" };
        private static String[] COLS_TABLE_CONTAINER = { "id" , "titulo", "obrigatorio", "tipo", "descricao", "ordem", "repetivel", "container_id", "estrutura" };
        private static String[] COLS_TABLE_INSTANCIA = { "id", "id_server" , "dh_criacao", "dh_alteracao", "enviado", "latitude", "longitude", "descricao", "identificacao", "status", "usuario_id", "container_id" };
        private static String[] COLS_TABLE_VALOR = { "id", "valor", "dh_criacao", "dh_alteracao", "linha", "instancia_id", "componente_id", "container_id", "container_repetivel_id", "titulo_container", "titulo_componente" };
        private static String[] COLS_TABLE_STATUS = { "id_status", "dt_sinc", "qtd_questionarios" };
        private static String[] COLS_TABLE_INFO_APARELHO = { "cnes", "competencia", "estabelecimento", "tipo_equipe", "subtipo_equipe", "equipe", "co_equipe", "serial", "cod_ibge", "municipio", "uf" };
        private static String[] COLS_TABLE_INFO_PACIENTE = { "cns", "nome", "data_nascimento", "nacionalidade", "raca_cor", "etnia", "nome_mae", "nome_responsavel", "municipio_residencia", "uf", "cd_ibge_municipio", "cep", "endereco", "complemento", "tel_celular", "tel_contato", "sexo", "nu_prontuario", "cnes", "id_equipe", "dh_atualizacao" };
        private static String[] COLS_TABLE_PROCEDIMENTO_RAASAD = { "co_procedimento", "no_procedimento" };
        private static String[] COLS_TABLE_SIGTAP_CID = { "co_cid", "no_cid", "tp_agravo", "tp_sexo" };
        private static String[] COLS_TABLE_SIGTAP_OCUPACAO = { "co_ocupacao", "no_ocupacao" };
        private static String[] COLS_TABLE_SIGTAP_SERVICO = { "co_servico", "no_servico", "dt_competencia" };
		private static String[] COLS_TABLE_SIGTAP_PROCEDIMENTO = { "co_procedimento", "no_procedimento", "tp_complexidade", "tp_sexo", "qt_maxima_execucao", "qt_dias_permanencia", "qt_pontos", "vl_idade_minima", "vl_idade_maxima", "vl_sh", "vl_sa", "vl_sp", "co_financiamento", "co_rubrica", "dt_competencia"};
		private static String[] COLS_TABLE_SERVICO_CLASSIFICACAO  = { "co_servico", "co_classificacao", "no_classificacao", "dt_competencia"  };
        private static String[] COLS_TABLE_SGAS_NACIONALIDADE = { "co_nacionalidade", "ds_nacionalidade" };
        private static String[] COLS_TABLE_SGAS_TRIBO_INDIGENA = { "co_tribo_indigena", "no_tribo_indigena" };

        /// <summary>
        /// Shared instance handed out by getInstance; null until the first call.
        /// </summary>
        private static DBHelper db = null;

        /// <summary>
        /// Runs the SQL built here. Each DBHelper creates its own in the constructor.
        /// </summary>
        private DBOpenHelper dbOpenHelper;
        public DBHelper()
        {
            dbOpenHelper = new DBOpenHelper();
        }

        /// <summary>
        /// Creates the shared DBHelper on first use and returns the same object afterwards. The
        /// constructor is public, so code calling new DBHelper() gets a separate instance with its
        /// own DBOpenHelper.
        /// </summary>
        public static DBHelper getInstance() {
            if (DBHelper.db == null) {
                DBHelper.db = new DBHelper();
            }
            return DBHelper.db;
        }

        /**
         * Add a new container
         * 
         * @param container
         * @return true if container has been created sucessfully
         */
        public bool insertUpdateContainer(ContainerVO container, String estrutura)
        {
            // Upserts a container row from the VO plus its structure text. The flag starts true
            // and becomes false if anything in the try throws, including the lookup, Insert or
            // Update. container_id is not written by this method.
            bool result = true;
            Dictionary<String, Object> values = new Dictionary<String, Object>();
            try
            {
                values.Add(COLS_TABLE_CONTAINER[Array.IndexOf(COLS_TABLE_CONTAINER, "id")], container.id);
                values.Add(COLS_TABLE_CONTAINER[Array.IndexOf(COLS_TABLE_CONTAINER, "titulo")], container.titulo);
                values.Add(COLS_TABLE_CONTAINER[Array.IndexOf(COLS_TABLE_CONTAINER, "descricao")], container.descricao);
                values.Add(COLS_TABLE_CONTAINER[Array.IndexOf(COLS_TABLE_CONTAINER, "obrigatorio")], container.obrigatorio ? "1" : "0");
                values.Add(COLS_TABLE_CONTAINER[Array.IndexOf(COLS_TABLE_CONTAINER, "ordem")], container.ordem);
                values.Add(COLS_TABLE_CONTAINER[Array.IndexOf(COLS_TABLE_CONTAINER, "repetivel")], container.repetivel ? "1" : "0");
                values.Add(COLS_TABLE_CONTAINER[Array.IndexOf(COLS_TABLE_CONTAINER, "tipo")], container.tipo);
                // An empty structure is stored as NULL; otherwise its UTF-8 bytes go into the
                // column. A null estrutura is not equal to String.Empty, so GetBytes receives null
                // and throws, and the method returns false.
                values.Add(COLS_TABLE_CONTAINER[Array.IndexOf(COLS_TABLE_CONTAINER, "estrutura")], estrutura == String.Empty ? null : System.Text.Encoding.UTF8.GetBytes(estrutura));
                // Chooses insert or update by reading the row back by id. A null result means no
                // row with that id exists yet.
                ContainerVO c = getContainerPorId(container.id);
                if ( c == null )
                {
                    dbOpenHelper.Insert(DB_TABLE_CONTAINER, values);
                }
                else
                {
                    dbOpenHelper.Update(DB_TABLE_CONTAINER, values, " id = " + container.id);
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }


        /**
          * Salva ou atualiza as informaç§es de paciente
          * 
          * @param infoPaciente 
          * @return
          */
        public bool insertUpdateInfoPaciente(InfoPacienteVO info) {

            // verifica se cns foi informado
            // caso tenha sido informado, salva no banco
            // caso contrario, nao salva no banco
            if (info.cns == null || info.cns == String.Empty) {
                // A patient without cns is skipped and reported as success, because cns is the key
                // used by the lookup and by the update's where clause below.
                return true;
            }

            bool result = true;
            Dictionary<String, Object> values = new Dictionary<String, Object>();
            try
            {
                // i walks COLS_TABLE_INFO_PACIENTE in order. The 21 Add calls below must stay in
                // the same sequence as the 21 names in that array.
                int i = 0;
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.cns);
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getNome());
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getDataNascimento());
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getNacionalidade());
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getRacaCor());
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getEtnia());
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getNomeMae());
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getNomeResponsavel());
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getMunicipioResidencia());
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getUf());
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getCodIbgeMunicipio());
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getCep());
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getEndereco());
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getComplemento());
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getTelCelular());
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getTelContato());
                // Only the first character of sexo is stored, with M when it is null. An empty
                // sexo makes Substring throw, and the catch turns that into a false result.
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.getSexo() != null ? info.getSexo().Substring(0, 1) : "M");
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.nuProntuario);
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.cnes);
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], info.codEquipe);
                // Timestamps are written as text in the yyyyMMdd HH:mm:ss pattern with the
                // invariant culture, the same pattern the readers pass to ParseExact.
                values.Add(DBHelper.COLS_TABLE_INFO_PACIENTE[i++], DateTime.Now.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture));

                // An existing row with the same cns means update; otherwise insert. The update
                // rewrites every listed column, including cns itself with the same value.
                InfoPacienteVO c = getInfoPacientePorCns( info.cns );
                if ( c == null )
                {
                	dbOpenHelper.Insert(DBHelper.DB_TABLE_INFO_PACIENTE, values);
                }
                else
                {
                	dbOpenHelper.Update(DBHelper.DB_TABLE_INFO_PACIENTE, values, " cns = '"+ escapaAspas(info.cns) + "'" );
                }
            }
            catch 
            {
                // Any exception from building values, from the lookup or from the write ends here
                // and yields false; nothing is rethrown.
                result = false;
            }
            return result;
        }



        /**
         * Add a instancia
         * 
         * @param instancia
         * @return
         */
        public InstanciaVO insertOrUpdateInstancia(InstanciaVO instancia, UsuarioVO usuario) {
            // Upserts an instance owned by usuario and returns the same object; on insert, its id
            // is replaced by what Insert returns. Both usuario and instancia.container must be
            // non-null because their ids are read without checks, and no exception is caught in
            // this method.
            Dictionary<String, Object> values = new Dictionary<String, Object>();

            values.Add("dh_criacao", instancia.dhCriacao.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture));
            // A dhAlteracao left at DateTime.MinValue counts as unset and the column is left out,
            // so an update keeps whatever alteration time is already stored.
            if (instancia.dhAlteracao != DateTime.MinValue)
            {
                values.Add("dh_alteracao", instancia.dhAlteracao.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture));
            }    
            values.Add("latitude", instancia.latitude);
            values.Add("longitude", instancia.longitude);
            values.Add("descricao", instancia.descricao);
            values.Add("identificacao", instancia.identificacao);
            values.Add("status", instancia.status);
            values.Add("enviado", instancia.enviado );
            values.Add("usuario_id", usuario.id);
            values.Add("container_id", instancia.container.id);
            values.Add("id_server",instancia.id_server);

            // An id above zero means the row already exists locally: the id is added to the values
            // and used in the where clause. Zero or negative ids go to Insert.
            if (instancia.id > 0)
            {
                values.Add("id",instancia.id);
                dbOpenHelper.Update(DB_TABLE_INSTANCIA,values,"id = "+instancia.id);
            }
            else
            {
                instancia.id = dbOpenHelper.Insert(DB_TABLE_INSTANCIA, values);
            }

            // Runs after both insert and update, so any saved instance moves the status row
            // through liberaStatus.
            liberaStatus();

            return instancia;
        }

        /// <summary>
        /// Sets the status row to 2 with an empty dt_sinc and qtd_questionarios 0, but only where
        /// id_status is currently 1 or 3. Any other value is left alone. Example: status 3 becomes
        /// 2, while status 4 stays 4.
        /// </summary>
        public void liberaStatus() {

            Dictionary<String, Object> values = new Dictionary<String, Object>();
            values.Add("id_status","2");
            values.Add("dt_sinc","");
            values.Add("qtd_questionarios", "0");

            dbOpenHelper.Update(DB_TABLE_STATUS,values, " id_status = 1 or id_status = 3 ");
        }

        /// <summary>
        /// Writes the given status to every row of the status table, clearing dt_sinc and zeroing
        /// qtd_questionarios. The 1=1 clause matches all rows without a condition.
        /// </summary>
        public void setValorStatus(String status) {

            Dictionary<String, Object> values = new Dictionary<String, Object>();
            values.Add("id_status", status);
            values.Add("dt_sinc", "");
            values.Add("qtd_questionarios", "0");

            dbOpenHelper.Update(DB_TABLE_STATUS,values,"1=1");
        }

        /// <summary>
        /// Returns id_status of the first status row as text, or an empty string when the table has
        /// no rows.
        /// </summary>
        public String getValorStatusAtual() {
            String statusStr = "";
            DataTable dt = dbOpenHelper.GetDataTable("select id_status from " + DB_TABLE_STATUS);
            if ( dt.Rows.Count > 0) {
                statusStr = ((dt.Rows[0])["id_status"]).ToString();
            }
            return statusStr;
        }



        /// <summary>
        /// Marks a local instance as sent and stores the id the server assigned to it. Returns
        /// false when Update throws.
        /// </summary>
        public Boolean alteraStatusInstanciaEnviado(long instanciaId,long instanciaIdServer) {
            Dictionary<String,Object> values = new Dictionary<String,Object>();
            values.Add("enviado",1);
            values.Add("id_server", instanciaIdServer);
            try {
                dbOpenHelper.Update(DB_TABLE_INSTANCIA, values, "id = " + instanciaId);
            }
            catch {
                return false;
            }
            return true;
        }
        
        /**
         * Add a new valor
         * 
         * @param instancia
         * @return
         */
        public ValorVO insertOrUpdateValor(ValorVO valor, InstanciaVO instancia, ComponenteVO componente, ContainerVO container) {
            // Upserts one answer value for an instance and returns the same ValorVO, with id set
            // from Insert when the value is new. instancia must be non-null; componente and
            // container may be null.
            Dictionary<String, Object> values = new Dictionary<String, Object>();
            values.Add("valor", valor.valor);
            values.Add("instancia_id", instancia.id);
            // A missing componente is stored as NULL, but a missing container or
            // containerRepetivel is stored as 0. Readers therefore see NULL in componente_id but 0
            // in the container columns for those cases.
            values.Add("componente_id", componente== null?null: componente.id);
            values.Add("container_id", container!= null? container.id : 0);
            values.Add("container_repetivel_id", valor.containerRepetivel != null ? valor.containerRepetivel.id : 0);
            values.Add("linha", valor.linha);
            // Titles come from valor.componente and valor.container, not from the componente and
            // container arguments. They are empty strings when the ValorVO itself lacks those
            // objects.
            values.Add("titulo_componente",valor.componente!=null?valor.componente.nome:"");
            values.Add("titulo_container", valor.container != null ? valor.container.titulo : "");
            // A null or non-positive id means a new row: dh_criacao is set from the clock and the
            // id comes back from Insert. Otherwise only dh_alteracao is set, so the stored
            // dh_criacao is kept.
            if ( (valor.id == null || valor.id < 1))
            {
                 values.Add("dh_criacao", DateTime.Now.ToString("yyyyMMdd HH:mm:ss",CultureInfo.InvariantCulture));
                 valor.id = dbOpenHelper.Insert(DB_TABLE_VALOR,values);
            } else
            {
                 values.Add("dh_alteracao", DateTime.Now.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture));
                 values.Add("id", valor.id);
                 dbOpenHelper.Update(DB_TABLE_VALOR, values, " id = " + valor.id);
            }

            // As with insertOrUpdateInstancia, a saved value moves status 1 or 3 to 2.
            liberaStatus();

            return valor;
        }

        /// <summary>
        /// Updates only the text and alteration time of an existing value, taking dhAlteracao from
        /// the VO rather than the clock. No liberaStatus call follows, so the status row is not
        /// touched.
        /// </summary>
        public void updateValor(ValorVO valor) {
            Dictionary<String, Object> values = new Dictionary<String, Object>();
            values.Add("valor", valor.valor);
            values.Add("dh_alteracao", valor.dhAlteracao.ToString("yyyyMMdd HH:mm:ss",CultureInfo.InvariantCulture));
            
            dbOpenHelper.Update(DB_TABLE_VALOR, values, " id = " + valor.id);
        }
        

        /**
         * Delete container given it's id
         * 
         * @param id
         */
        public void deleteContainer(long id) {
            // Removes only the container row; user_container links and instances that carry this
            // container id are left in place.
            dbOpenHelper.Delete(DB_TABLE_CONTAINER, " id = " + id);
        }


        /**
	     * Busca a Lista de Códigos de Cid no SIGTAP
	     * 
	     * @param codigo
	     * @return
	     */
        public List<CidVO> getListaCidsPorCodigo(String codigo) {
            // Searches CID codes by substring on code or name and maps each hit to a CidVO.
            List<CidVO> cids = new List<CidVO>();
            // The code side is upper-cased before matching, while the name side uses the argument
            // as given. For example, codigo a10 gives co_cid like '%A10%' or no_cid like '%a10%'.
            // A null or empty codigo yields like '%%' on both sides, because concatenating null
            // adds nothing.
            String query = "select * from " + DBHelper.DB_TABLE_SIGTAP_CID +
            										" where co_cid like '%"+escapaAspas(codigo == null || codigo == string.Empty? "":codigo.ToUpper())+"%'" +
            										" or  no_cid like '%"+escapaAspas(codigo)+"%'";
            DataTable dt = dbOpenHelper.GetDataTable(query);
            // i walks COLS_TABLE_SIGTAP_CID, so the four assignments follow that array's order,
            // each cast to string.
            foreach (DataRow cidRow in dt.Rows) {
            	int i = 0;
                CidVO cid  = new CidVO();
                cid.coCid = (string)cidRow[COLS_TABLE_SIGTAP_CID[i++]];
                cid.noCid = (string)cidRow[COLS_TABLE_SIGTAP_CID[i++]];
                cid.tpAgravo = (string)cidRow[COLS_TABLE_SIGTAP_CID[i++]];
                cid.tpSexo = (string)cidRow[COLS_TABLE_SIGTAP_CID[i++]];
                cids.Add(cid);
            }
            return cids;
        }

        /// <summary>
        /// Returns only the names of tribes whose name contains the text; codes are not returned. A
        /// null tribo gives like '%%'.
        /// </summary>
        public List<String> getListaTribos(String tribo) {

            List<String> tribos = new List<String>();
            String query = "select * from " + DB_TABLE_SGAS_TRIBO_INDIGENA + " where no_tribo_indigena like '%" + escapaAspas(tribo) + "%'";
            DataTable dt = dbOpenHelper.GetDataTable(query);
            foreach (DataRow row in dt.Rows) {
                // Index 1 selects no_tribo_indigena from COLS_TABLE_SGAS_TRIBO_INDIGENA.
                int i = 1;
                String tr = (string)row[COLS_TABLE_SGAS_TRIBO_INDIGENA[i]];
                tribos.Add(tr);
            }   

            return tribos;
        }

        /// <summary>
        /// Returns nationality descriptions containing the text, sorted by ds_nacionalidade, which
        /// is COLS_TABLE_SGAS_NACIONALIDADE[1].
        /// </summary>
        public List<String> getListaDsNacionalidade(String nac) {
            List<String> nacionalidades = new List<String>();
            String query = "select * from " + DB_TABLE_SGAS_NACIONALIDADE + " where ds_nacionalidade like '%" + escapaAspas(nac) + "%'" +" order by "+ COLS_TABLE_SGAS_NACIONALIDADE[1] ;
            DataTable dt = dbOpenHelper.GetDataTable(query);
            foreach (DataRow row in dt.Rows) {
                int i = 1;
                String nc = (string)row[COLS_TABLE_SGAS_NACIONALIDADE[i]];
                nacionalidades.Add(nc);
            }

            return nacionalidades;
        }

	    /**
         * Busca a Lista de Códigos de Procecimentos em Classificacao, dependendo
         * do serviço
         * 
         * @param codigo
         * @param servico
         * @return
         */
	    public List<ServicoClassificacaoVO> getListaClassificacoesPorCodigoServico(String codigo, String servico) {
            // Finds the classifications of one service whose code or name contains codigo.
            List<ServicoClassificacaoVO> procedimentos = new List<ServicoClassificacaoVO>();
            // Without a service, the method returns an empty list and runs no query.
            if ( servico != null && servico != string.Empty )
            {
                // The OR is parenthesised so the service filter applies to both LIKE tests.
                // Without the parentheses, a name match from another service would also come back.
                string query = "select * from sigtap_servico_classificacao "+
                               " where co_servico = '"+escapaAspas(servico)+"'"+
                               " and (co_classificacao like '%" + escapaAspas(codigo) + "%'" +
					           " or no_classificacao like '%" + escapaAspas(codigo) + "%') ";
                DataTable dt = dbOpenHelper.GetDataTable(query);
                foreach ( DataRow procedRow in dt.Rows)
                {
                    int i =0;
                    ServicoClassificacaoVO procedimento = new ServicoClassificacaoVO();
                    procedimento.coServico = (string)procedRow[COLS_TABLE_SERVICO_CLASSIFICACAO[i++]];
                    procedimento.coClassificacao = (string)procedRow[COLS_TABLE_SERVICO_CLASSIFICACAO[i++]];
                    procedimento.noClassificacao = (string)procedRow[COLS_TABLE_SERVICO_CLASSIFICACAO[i++]];
                    procedimento.dtCompetencia = (string)procedRow[COLS_TABLE_SERVICO_CLASSIFICACAO[i++]];

                    procedimentos.Add(procedimento);
                }
            }
            return procedimentos;
	    }

        /**
         * Busca a Lista de Códigos de Procecimentos em Classificacao
         * 
         * @param codigo
         * @return
         */
	    public List<ServicoClassificacaoVO> getListaClassificacoesPorCodigo(String codigo) {
                // Uses the same mapping as the service-filtered version but searches the
                // classifications of every service.
                List<ServicoClassificacaoVO> procedimentos = new List<ServicoClassificacaoVO>();
               
                    string query = "select * from sigtap_servico_classificacao "+
                               " where (co_classificacao like '%" + escapaAspas(codigo) + "%'" +
					           " or no_classificacao like '%" + escapaAspas(codigo) + "%') ";
                    DataTable dt = dbOpenHelper.GetDataTable(query);
                    foreach ( DataRow procedRow in dt.Rows)
                    {
                        int i =0;
                        ServicoClassificacaoVO procedimento = new ServicoClassificacaoVO();
                        procedimento.coServico = (string)procedRow[COLS_TABLE_SERVICO_CLASSIFICACAO[i++]];
                        procedimento.coClassificacao = (string)procedRow[COLS_TABLE_SERVICO_CLASSIFICACAO[i++]];
                        procedimento.noClassificacao = (string)procedRow[COLS_TABLE_SERVICO_CLASSIFICACAO[i++]];
                        procedimento.dtCompetencia = (string)procedRow[COLS_TABLE_SERVICO_CLASSIFICACAO[i++]];
                    
                        procedimentos.Add(procedimento);
                    }   
                     return procedimentos;
	    }

        /**
         * Busca a Lista de Códigos de Cids no SIGTAP, dependendo do procedimento
         * @param codigo
         * @param procedimento
         * @return
         */
        public List<CidVO> getListaCidsPorCodigoProcedimento(String codigo, String procedimento) {
            // Finds CIDs matching codigo that are linked to the given procedure through
            // sigtap_procedimento_cid.
            List<CidVO> cids = new List<CidVO>();
            // Unlike getListaCidsPorCodigo, codigo is not upper-cased here, so the code side
            // matches whatever case the caller supplies.
            string query = "select * from " + DB_TABLE_SIGTAP_CID +
                           " where (co_cid like '%" + escapaAspas(codigo == null || codigo == string.Empty ? "" : codigo) + "%'" +
                           " or  no_cid like '%" + escapaAspas(codigo) + "%') and " +
                           " co_cid in (select proccid.co_cid from sigtap_procedimento_cid proccid " +
                           "             where proccid.co_procedimento = '" + escapaAspas(procedimento) + "') ";
            
            DataTable dt = dbOpenHelper.GetDataTable(query);
            // If the filtered search finds nothing, whether because there is no link or no text
            // match, the whole CID table is returned unfiltered instead of an empty list.
            if (dt.Rows.Count <= 0) {
                query = "select * from " + DB_TABLE_SIGTAP_CID;
                dt = dbOpenHelper.GetDataTable(query);
            }

            foreach (DataRow cidRow in dt.Rows) {
            	int i = 0;
                CidVO cid  = new CidVO();
                cid.coCid = (string)cidRow[COLS_TABLE_SIGTAP_CID[i++]];
                cid.noCid = (string)cidRow[COLS_TABLE_SIGTAP_CID[i++]];
                cid.tpAgravo = (string)cidRow[COLS_TABLE_SIGTAP_CID[i++]];
                cid.tpSexo = (string)cidRow[COLS_TABLE_SIGTAP_CID[i++]];
                cids.Add(cid);
            }

            return cids;
        }

        /**
         * Busca a Lista de Códigos de Procecimentos em SIGTAP
         * 
         * @param codigo
         * @return
         */
        public List<ProcedimentoVO> getListaProcedimentosPorCodigo(String codigo) {
        	List<ProcedimentoVO> procedimentos = new List<ProcedimentoVO>();
            // Searches SIGTAP procedures by code or name, limited to codes that also appear in
            // sigtap_procedimento_raasad.
            String query = "select * from " + DB_TABLE_SIGTAP_PROCEDIMENTO +
            										" where (co_procedimento like '%"+ escapaAspas(codigo == null || codigo == string.Empty ? "" : codigo)+"%'"+
			           								" or  no_procedimento like '%"+escapaAspas(codigo)+"%')"+
			           								" and co_procedimento in (select co_procedimento from sigtap_procedimento_raasad)";
            DataTable dt = dbOpenHelper.GetDataTable(query);
            // Only the first four names of COLS_TABLE_SIGTAP_PROCEDIMENTO are mapped. Amounts,
            // ages, financing and competence stay unset on the VO.
            foreach (DataRow procedRow in dt.Rows) {
            	int i = 0;
            	ProcedimentoVO procedimento = new ProcedimentoVO();
                procedimento.coProcedimento = (string)procedRow[COLS_TABLE_SIGTAP_PROCEDIMENTO[i++]];
                procedimento.noProcedimento = (string)procedRow[COLS_TABLE_SIGTAP_PROCEDIMENTO[i++]];
                procedimento.tpComplexidade = (string)procedRow[COLS_TABLE_SIGTAP_PROCEDIMENTO[i++]];
                procedimento.tpSexo = (string)procedRow[COLS_TABLE_SIGTAP_PROCEDIMENTO[i++]];
                procedimentos.Add(procedimento);
            }
            return procedimentos;
        }

        /**
         * Busca a Lista de Códigos de Serviço em SIGTAP
         * 
         * @param codigo
         * @return
         */
        public List<ServicoVO> getListaServicoPorCodigo(String codigo) {
            List<ServicoVO> servicos = new List<ServicoVO>();
            // Searches services by substring of code or name. A null or empty codigo gives '%%',
            // which matches every row whose columns are not NULL.
            String query = "select * from " + DB_TABLE_SIGTAP_SERVICO +
            										" where co_servico like '%"+escapaAspas(codigo == null || codigo == string.Empty? "":codigo)+"%'"+
			           								" or  no_servico like '%"+escapaAspas(codigo)+"%'";
            DataTable dt = dbOpenHelper.GetDataTable(query);
            foreach (DataRow servicoRow in dt.Rows) {
            	int i = 0;
            	ServicoVO servico = new ServicoVO();
                servico.coServico = (string)servicoRow[COLS_TABLE_SIGTAP_SERVICO[i++]];
                servico.noServico = (string)servicoRow[COLS_TABLE_SIGTAP_SERVICO[i++]];
                servico.dtCompetencia = (string)servicoRow[COLS_TABLE_SIGTAP_SERVICO[i++]];
                servicos.Add(servico);
            }
            return servicos;
        }

        /**
         * Busca a Lista de Códigos de Ocupacao em SIGTAP
         * 
         * @param codigo
         * @return
         */
        public List<OcupacaoVO> getListaOcupacoesPorCodigo(String codigo) {
            List<OcupacaoVO> ocupacoes = new List<OcupacaoVO>();
            // Uses the same substring search as the other SIGTAP lookups, over occupations,
            // returning code and name only.
            String query = "select * from " + DB_TABLE_SIGTAP_OCUPACAO +
            										" where co_ocupacao like '%"+escapaAspas(codigo == null || codigo == string.Empty? "":codigo)+"%'"+
			           								" or  no_ocupacao like '%"+escapaAspas(codigo)+"%'";
            DataTable dt = dbOpenHelper.GetDataTable(query);
            foreach (DataRow ocupaRow in dt.Rows) {
            	int i = 0;
            	OcupacaoVO ocupa = new OcupacaoVO();
                ocupa.coOcupacao = (string)ocupaRow[COLS_TABLE_SIGTAP_OCUPACAO[i++]];
                ocupa.noOcupacao = (string)ocupaRow[COLS_TABLE_SIGTAP_OCUPACAO[i++]];
                ocupacoes.Add(ocupa);
            }
            return ocupacoes;
        }


        /// <summary>
        /// Loads a container by nullable id, returning null for a null id or when no row matches.
        /// Only the first row is mapped; then the loop breaks.
        /// </summary>
        public ContainerVO getContainerPorId(long? id)
        {
            if (id == null)
            {
                return null;
            }

            ContainerVO container = null;
            // Builds an explicit column list from COLS_TABLE_CONTAINER. For id 5 the query reads
            // select id, titulo, obrigatorio, tipo, descricao, ordem, repetivel, container_id,
            // estrutura from container where id = 5.
            StringBuilder cols = new StringBuilder();
            for (int i = 0; i < COLS_TABLE_CONTAINER.Length; i++)
            {
                if (i > 0)
                {
                    cols.Append(", ");
                }

                cols.Append(COLS_TABLE_CONTAINER[i]);
            }

            DataTable dt = this.dbOpenHelper.GetDataTable("select "+ cols + " from "+DB_TABLE_CONTAINER+" where id = "+id);
            foreach (DataRow componenteRow in dt.Rows) {
                container = new ContainerVO();
                container.id = (long)componenteRow["id"];
                container.titulo = (string)componenteRow["titulo"];
                // obrigatorio is true only when the stored number equals ContainerVO.OBRIGATORIO,
                // whereas repetivel is true for any value above zero.
                int o = (int)componenteRow["obrigatorio"];
                container.obrigatorio = (o == ContainerVO.OBRIGATORIO ? true : false);
                container.tipo = (int)componenteRow["tipo"];
                container.descricao = (string)componenteRow["descricao"];
                container.ordem = (int)componenteRow["ordem"];
                int r = (int)componenteRow["repetivel"];
                container.repetivel = ( r > 0 ? true : false);
                // The estrutura bytes are decoded as UTF-8, the encoding insertUpdateContainer
                // uses when writing them.
                byte[] estruturaBytes = new byte[0];
                estruturaBytes = (byte[])componenteRow["estrutura"];
                container.estrutura = Encoding.UTF8.GetString(estruturaBytes, 0, estruturaBytes.Length);
                break;
            }
            return container;
        }

        /**
     * Deleta uma instancia NAO enviada.Entao verifica se a instancia foi enviada,
     * caso contrario deleta.
     * 
     * @param instanciaId
     * @return
     */
        public bool deleteInstanciaNaoEnviada(long instanciaId)
        {
            bool ok = false;

            // Deletes an instance and its values only when its id_server is 0. Returns true if
            // such a row was found and false otherwise.
            DataTable dt = dbOpenHelper.GetDataTable("select * from " + DB_TABLE_INSTANCIA + " where id = " + instanciaId + " and id_server = 0");
            foreach (DataRow instanciaRow in dt.Rows)
            {
                // Values are deleted first, then the instance row.
                dbOpenHelper.Delete(DB_TABLE_VALOR, "instancia_id = " + instanciaId);
                dbOpenHelper.Delete(DB_TABLE_INSTANCIA, "id = " + instanciaId);
                ok = true;
            }
            return ok;
        }


        /// <summary>
        /// Returns the highest positive linha among the values of one repeatable container inside
        /// an instance, or 0 when there are none. Example: rows with linha 1, 3 and 2 give 3.
        /// </summary>
        public int getMaiorLinhaPorInstancia(long instanciaId, long containerRepetivelId) {
            int linha = 0;
            String cols = "";
            int i = 0;
            // Joins COLS_TABLE_VALOR with commas to form the select list, id, valor, dh_criacao
            // and so on up to titulo_componente.
            foreach (String col in COLS_TABLE_VALOR) {
                if (i > 0) {
                    cols += ", ";
                }

                cols += col;

                i++;
            }

            DataTable dt = dbOpenHelper.GetDataTable("select "+ cols +" from "+DB_TABLE_VALOR+" where " +
												    " instancia_id = " + instanciaId + " and " +
												    " container_repetivel_id = " + containerRepetivelId + " and " +
												    " linha is not null and linha > 0");

            // Each row is parsed into a ValorVO, but only linha feeds the result. dh_criacao must
            // still be text in the stored pattern, or ParseExact throws.
            foreach (DataRow valorRow in dt.Rows) {
                ValorVO valor = new ValorVO();
                i = 0;
                valor.id = (long)valorRow[COLS_TABLE_VALOR[i++]];
                valor.valor = (string)valorRow[COLS_TABLE_VALOR[i++]];
                valor.dhCriacao = DateTime.ParseExact((string)valorRow[COLS_TABLE_VALOR[i++]],"yyyyMMdd HH:mm:ss",CultureInfo.InvariantCulture);
                Object dhAlteracaoObj = valorRow[COLS_TABLE_VALOR[i++]];
                if (!(dhAlteracaoObj is DBNull) && dhAlteracaoObj.ToString() != "") {
                    valor.dhAlteracao = DateTime.ParseExact(dhAlteracaoObj.ToString(), "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                }
                Object linhaObj = valorRow[COLS_TABLE_VALOR[i++]];
                valor.linha = Convert.ToInt32(linhaObj);
                if (valor.linha > linha) {
                    linha = valor.linha;
                }
            }
            return linha;
        }

        /**
         * Deleta uma instancia enviada.Sem verificacao caso ela ja tenha sido
         * enviada
         * 
         * @param instanciaId
         * @return
         */
	    public bool deleteInstanciaEnviada(long instanciaId) {
            bool ok = false;

            // Deletes an instance and its values whatever its id_server. Returns false when no
            // instance has this id.
            DataTable dt = dbOpenHelper.GetDataTable("select * from " + DB_TABLE_INSTANCIA + " where id = " + instanciaId);
            foreach (DataRow instanciaRow in dt.Rows) {
                dbOpenHelper.Delete(DB_TABLE_VALOR, " instancia_id = " + instanciaId);
                dbOpenHelper.Delete(DB_TABLE_INSTANCIA, " id = " + instanciaId );
               	ok = true;
            }
            return ok;
	    }

        public bool deleteValor(ValorVO valor) {
            // A value never saved, with no id or an id below 1, is rejected without touching the
            // database.
            if (valor == null || valor.id == null || valor.id < 1)
            {
                return false;
            }
            dbOpenHelper.Delete(DB_TABLE_VALOR, " id = " + valor.id);

            return true;
        }

        public bool deleteValoresInstanciaContainerRepetivelLinha(long idInstancia, long idContainerRepetivel, int linha)
        {
            // Removes every value of one row of a repeatable container. Returns true whether or
            // not any row matched.
            dbOpenHelper.Delete(DB_TABLE_VALOR, " instancia_id = " + idInstancia + " " +
											" and container_repetivel_id = " + idContainerRepetivel + " " +
											" and linha = " + linha + " ");
            return true;
        }

        public void updateUsuario(UsuarioVO usuario) {
            Dictionary<String, Object> valores = new Dictionary<String, Object>();
            // Rewrites the upper-cased login and the password for the user with this id; other
            // columns keep their stored values.
            valores.Add(COLS_TABLE_USER[Array.IndexOf(COLS_TABLE_USER, "login")], usuario.login.ToUpper());
            valores.Add(COLS_TABLE_USER[Array.IndexOf(COLS_TABLE_USER, "senha")], usuario.senha);

            dbOpenHelper.Update(DB_TABLE_USER, valores, " id = "+usuario.id);
        }

        public bool insertUsuario(UsuarioVO usuario) {
            bool result = true;
            try
            { 
                // Inserts a user with an upper-cased login and sets usuario.id to what Insert
                // returns; returns false if anything throws. cns, data_nascimento, cbo and
                // ultimo_logado are not written here.
                Dictionary<String, Object> values = new Dictionary<String, Object>();
                values.Add(COLS_TABLE_USER[Array.IndexOf(COLS_TABLE_USER, "id")], usuario.id);
                values.Add(COLS_TABLE_USER[Array.IndexOf(COLS_TABLE_USER, "login")], usuario.login.ToUpper());
                values.Add(COLS_TABLE_USER[Array.IndexOf(COLS_TABLE_USER, "senha")], usuario.senha);
                // A dhAtualizacao at DateTime.MinValue means unset and is stored as NULL.
                values.Add(COLS_TABLE_USER[Array.IndexOf(COLS_TABLE_USER, "dh_atualizacao")], usuario.dhAtualizacao != DateTime.MinValue
                        ? usuario.dhAtualizacao.ToString("yyyyMMdd HH:mm:ss",CultureInfo.InvariantCulture)
                        : null);

                usuario.id = dbOpenHelper.Insert(DB_TABLE_USER, values);
            }
            catch
            {
                result = false;
            }
            return result;
        }

        public IList<UsuarioVO> getUsuarios() {
            IList<UsuarioVO> usuarios = new List<UsuarioVO>();

            // Maps every user row to a UsuarioVO. dh_atualizacao is skipped, and cns,
            // data_nascimento and cbo become null for NULL cells. ultimo_logado is cast to bool,
            // so the column must come back as a boolean.
            DataTable dt = dbOpenHelper.GetDataTable("select * from " + DBHelper.DB_TABLE_USER);
            foreach (DataRow userRow in dt.Rows) {
                int i = 0;
                UsuarioVO usuario = new UsuarioVO();
                usuario.id = (long)userRow[COLS_TABLE_USER[i++]];
                usuario.login = (string)userRow[COLS_TABLE_USER[i++]];
                usuario.senha = (string)userRow[COLS_TABLE_USER[i++]];
                i++; //dh_atualizacao
                usuario.cns = userRow[COLS_TABLE_USER[i++]] as string;
                usuario.dataNascimento = userRow[COLS_TABLE_USER[i++]] as string;
                usuario.cbo = userRow[COLS_TABLE_USER[i++]] as string;
                usuario.ultimoLogado = (bool)userRow[COLS_TABLE_USER[i++]];
                usuarios.Add(usuario);
            }

            return usuarios;

        }

	

        public UsuarioVO getUltimoUsuarioLogado() {

            UsuarioVO usuario = null;

            // Returns the first user whose ultimo_logado is true, or null when there is none. The
            // where clause uses the column itself as the condition.
            DataTable dt = this.dbOpenHelper.GetDataTable("select * from " + DB_TABLE_USER + " where ultimo_logado");
            foreach (DataRow userRow in dt.Rows) {
                usuario = new UsuarioVO();
                int i = 0;
                usuario.id = (long)userRow[COLS_TABLE_USER[i++]];
                usuario.login = (string)userRow[COLS_TABLE_USER[i++]];
                usuario.senha = (string)userRow[COLS_TABLE_USER[i++]];
                Object dhAtualizacao = userRow[COLS_TABLE_USER[i++]];
                if (!(dhAtualizacao is DBNull))
                {
                    usuario.dhAtualizacao = DateTime.ParseExact(dhAtualizacao.ToString(),"yyyyMMdd HH:mm:ss",CultureInfo.InvariantCulture);
                }
                usuario.cns = userRow[COLS_TABLE_USER[i++]] as string;
                Object dataNascimento = userRow[COLS_TABLE_USER[i++]];
                if (!(dataNascimento is DBNull))
                {
                    usuario.dataNascimento = (string)dataNascimento;
                }
                usuario.cbo = userRow[COLS_TABLE_USER[i++]] as string;
                usuario.ultimoLogado = (bool)userRow[COLS_TABLE_USER[i++]];
                break;

            }

            return usuario;
        }

        public void updateUsuarioLogado(String login) {
            Dictionary<String, Object> valores = new Dictionary<String, Object>();
            // First writes false to ultimo_logado with an empty where clause, then writes 1 for
            // rows whose login equals the argument. The login is escaped here but not upper-cased,
            // unlike in insertUsuario and autenticaUsuario.
            valores.Add(COLS_TABLE_USER[Array.IndexOf(COLS_TABLE_USER, "ultimo_logado")] ,"false");
            dbOpenHelper.Update(DBHelper.DB_TABLE_USER, valores, "");

            valores = new Dictionary<String,Object>();
            valores.Add(COLS_TABLE_USER[Array.IndexOf(COLS_TABLE_USER, "ultimo_logado")],"1");
            dbOpenHelper.Update(DBHelper.DB_TABLE_USER, valores, " login = '"+escapaAspas(login)+"'");
        }

        public InfoAparelhoVO getInfoAparelho() {
            // Builds device info from info_aparelho. With no rows it returns an empty
            // InfoAparelhoVO; with several rows the fields end up holding the last row's values.
            DataTable dt = dbOpenHelper.GetDataTable("select * from " + DBHelper.DB_TABLE_INFO_APARELHO);
            InfoAparelhoVO info = new InfoAparelhoVO();
            foreach (DataRow aparelhoRow in dt.Rows) {
                int i = 0;
                info.cnes = (string)aparelhoRow[COLS_TABLE_INFO_APARELHO[i++]];
                // competencia is read at [i], and the index moves forward on the next line. A NULL
                // cell comes back as DBNull rather than null, so it passes this check, and
                // DBNull.ToString() gives an empty string.
                info.competencia =  aparelhoRow[COLS_TABLE_INFO_APARELHO[i]] != null? aparelhoRow[COLS_TABLE_INFO_APARELHO[i]].ToString() : "";
                i++; //competencia
                info.estabelecimento = (string)aparelhoRow[COLS_TABLE_INFO_APARELHO[i++]];
                // From tipoEquipe on, each field reads at a pre-incremented index: tipo_equipe at
                // 3, then subtipo_equipe at 4, and so on up to uf at 10, the last of the 11 names.
                // NULL cells become empty strings.
                info.tipoEquipe = aparelhoRow[COLS_TABLE_INFO_APARELHO[i]] is DBNull?"": (string)aparelhoRow[COLS_TABLE_INFO_APARELHO[i]];
                info.subtipoEquipe = aparelhoRow[COLS_TABLE_INFO_APARELHO[++i]] is DBNull ? "" : (string)aparelhoRow[COLS_TABLE_INFO_APARELHO[i]];
                info.equipe = aparelhoRow[COLS_TABLE_INFO_APARELHO[++i]] is DBNull ? "" : (string)aparelhoRow[COLS_TABLE_INFO_APARELHO[i]];
                info.coEquipe = aparelhoRow[COLS_TABLE_INFO_APARELHO[++i]] is DBNull ? "" : (string)aparelhoRow[COLS_TABLE_INFO_APARELHO[i]];
                info.serial = aparelhoRow[COLS_TABLE_INFO_APARELHO[++i]] is DBNull ? "" : (string)aparelhoRow[COLS_TABLE_INFO_APARELHO[i]];
                info.codIbge = aparelhoRow[COLS_TABLE_INFO_APARELHO[++i]] is DBNull ? "" : (string)aparelhoRow[COLS_TABLE_INFO_APARELHO[i]];
                info.municipio = aparelhoRow[COLS_TABLE_INFO_APARELHO[++i]] is DBNull ? "" : (string)aparelhoRow[COLS_TABLE_INFO_APARELHO[i]];
                info.uf = aparelhoRow[COLS_TABLE_INFO_APARELHO[++i]] is DBNull ? "" : (string)aparelhoRow[COLS_TABLE_INFO_APARELHO[i]];
            }

            return info;
        }


        public void insertUsuarioContainer(long usuarioId, long containerId)
        {
            // Links a user to a container unless that exact pair already exists, so repeated calls
            // do not add duplicate rows.
            Dictionary<String, Object> valores = new Dictionary<String, Object>();
            valores.Add(COLS_TABLE_USER_CONTAINER[0], usuarioId);
            valores.Add(COLS_TABLE_USER_CONTAINER[1], containerId);

            if (!existeUsuarioContainer(usuarioId, containerId))
            {
                dbOpenHelper.Insert(DB_TABLE_USER_CONTAINER, valores);
            }
        }

        private bool existeUsuarioContainer(long usuarioId, long containerId)
        {
            bool result = false;
            // Returns true as soon as one matching user_container row is found.
            DataTable dt = dbOpenHelper.GetDataTable("select * from " + DB_TABLE_USER_CONTAINER + " where id_usuario = " + usuarioId + " and id_container = " + containerId);
            foreach (DataRow usercontainer in dt.Rows)
            {
                result = true;
                break;
            }

            return result;
        }

        /**
         * @param cns
         * @return
         */
        public InfoPacienteVO getInfoPacientePorCns(String cns) {
            // Loads one patient by cns, or returns null when no row matches. A null cns is escaped
            // to null, and the clause becomes cns = ''.
            DataTable dt = dbOpenHelper.GetDataTable("select * from " + DB_TABLE_INFO_PACIENTE + " where cns = '"+escapaAspas(cns)+"'");
            InfoPacienteVO paciente = new InfoPacienteVO();
            // encontrado separates finding no row from finding a row whose fields are all NULL;
            // the caller gets null only in the first case.
            bool encontrado = false;
            foreach (DataRow pacienteRow in dt.Rows) {
                int i = 0;
                paciente.cns = (string)pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]];
                // Text fields use as string, so a NULL cell becomes null on the VO. The last four
                // columns are read as objects first and set only when not DBNull, leaving the VO
                // defaults otherwise.
                paciente.setNome(pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]] as string);
                paciente.setDataNascimento(pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]] as string);
                paciente.setNacionalidade(pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]] as string);
                paciente.setRacaCor(pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]] as string);
                paciente.setEtnia(pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]] as string);
                paciente.setNomeMae(pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]] as string);
                paciente.setNomeResponsavel(pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]] as string);
                paciente.setMunicipioResidencia(pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]] as string);
                paciente.setUf(pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]] as string);
                paciente.setCodIbgeMunicipio(pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]] as string);
                paciente.setCep(pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]] as string);
                paciente.setEndereco(pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]] as string);
                paciente.setComplemento(pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]] as string);
                paciente.setTelCelular(pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]] as string);
                paciente.setTelContato(pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]] as string);
                Object sexo = pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]];
                Object nuProntuario = pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]];
                Object cnes = pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]];
                Object codEquipe = pacienteRow[COLS_TABLE_INFO_PACIENTE[i++]];
                if (!(sexo is DBNull))
                {
                    paciente.setSexo((string)sexo);
                }
                if(!(nuProntuario is DBNull)){
                    paciente.nuProntuario = (string)nuProntuario;
                }
                if( !(cnes is DBNull)){
                    paciente.cnes = (string)cnes;
                }
                if( !(codEquipe is DBNull)){
                    paciente.codEquipe = (string)codEquipe;
                }
                encontrado = true;
                break;
            }
            if (encontrado) {
                return paciente;
            }

            return null;

        }

        /**
         * @param usuarioId
         * @return
         */
        public InfoRetornoContainerVO getContaineresPorUsuario(long usuarioId) {
            // Collects the containers linked to a user by reading user_container and then querying
            // container once per link. A link whose container row is missing adds nothing.
            InfoRetornoContainerVO retorno = new InfoRetornoContainerVO();

            DataTable dt = dbOpenHelper.GetDataTable(" select * from "+ DB_TABLE_USER_CONTAINER +" where id_usuario = "+usuarioId);
            foreach (DataRow userContainerRow in dt.Rows)
            {
                int i = 0;

                long idUsuario = (long)userContainerRow[COLS_TABLE_USER_CONTAINER[i++]];

                long idContainer = (long)userContainerRow[COLS_TABLE_USER_CONTAINER[i++]];

                DataTable dtCont = dbOpenHelper.GetDataTable("select * from "+DBHelper.DB_TABLE_CONTAINER+" where id = "+idContainer);
                foreach (DataRow cont in dtCont.Rows)
                {
                    i = 0;
                    ContainerVO container = new ContainerVO();
                    container.id = (long)cont[COLS_TABLE_CONTAINER[i++]];
                    container.titulo = cont[COLS_TABLE_CONTAINER[i++]].ToString();
                    // obrigatorio is read as a long here, and any positive value counts as
                    // mandatory; getContainerPorId instead compares it with
                    // ContainerVO.OBRIGATORIO. estrutura and container_id are not loaded.
                    long o = (long)cont[COLS_TABLE_CONTAINER[i++]];
                    container.obrigatorio = (o > 0 ? true : false);
                    // tipo and ordem are parsed from their text form, so they accept whatever
                    // numeric type the cell holds.
                    container.tipo = int.Parse(cont[COLS_TABLE_CONTAINER[i++]].ToString());
                    container.descricao = cont[COLS_TABLE_CONTAINER[i++]].ToString();
                    container.ordem = int.Parse(cont[COLS_TABLE_CONTAINER[i++]].ToString());
                    // repetivel becomes true when its number is above zero.
                    Object r = cont[COLS_TABLE_CONTAINER[i++]];
                    var j = r == null? 0 : int.Parse(r.ToString());
                    container.repetivel = ( j > 0 ? true : false);
                    retorno.containeres.Add(container);

                }
            }
            return retorno;
        }

        public UsuarioVO getUsuario() {
            UsuarioVO usuario = new UsuarioVO();

            // The returned UsuarioVO is never null. With no users it is empty, and with several
            // users its fields hold the last row read, because the loop does not break.
            DataTable dt = dbOpenHelper.GetDataTable("select * from " + DBHelper.DB_TABLE_USER);
            foreach (DataRow userRow in dt.Rows) {
                int i = 0;
                usuario.id = (long)userRow[COLS_TABLE_USER[i++]];
                usuario.login = (string)userRow[COLS_TABLE_USER[i++]];
                usuario.senha = (string)userRow[COLS_TABLE_USER[i++]];
                Object dhAtualizacao = userRow[COLS_TABLE_USER[i++]];
                if (!(dhAtualizacao is DBNull))
                {
                    usuario.dhAtualizacao = DateTime.ParseExact(dhAtualizacao.ToString(),"yyyyMMdd HH:mm:ss",CultureInfo.InvariantCulture);
                }       
                usuario.cns = userRow[COLS_TABLE_USER[i++]] as string;
                usuario.dataNascimento = userRow[COLS_TABLE_USER[i++]] as string;
                usuario.cbo = userRow[COLS_TABLE_USER[i++]] as string;
                usuario.ultimoLogado = (bool)userRow[COLS_TABLE_USER[i++]];


            }
            
            return usuario;
        }



        public UsuarioVO autenticaUsuario(String usr, String senha) {
            UsuarioVO usuario = null;
            // Checks a login and password against the user table. Null or blank input returns null
            // without any query.
            if (usr == null || senha == null || usr.Trim().Length < 1 || senha.Trim().Length < 1) {
                return null;
            }
            try {
                // The login is upper-cased to match the form in which insertUsuario and
                // updateUsuario store it.
                DataTable dt = dbOpenHelper.GetDataTable("select * from " + DB_TABLE_USER + " where login = '" + escapaAspas(usr.ToUpper()) + "'");
                foreach (DataRow userRow in dt.Rows) {
                    usuario = new UsuarioVO();
                    int i = 0;
                    usuario.id = (long)userRow[COLS_TABLE_USER[i++]];
                    usuario.login = (string)userRow[COLS_TABLE_USER[i++]];
                    usuario.senha = (string)userRow[COLS_TABLE_USER[i++]];
                    Object dhAtualizacao = userRow[COLS_TABLE_USER[i++]];
                    // i is 4 after dh_atualizacao, so cns is read at [4]; the pre-increments then
                    // reach data_nascimento at 5 and cbo at 6. NULLs become empty strings, and
                    // ultimo_logado is not read.
                    usuario.cns = userRow[COLS_TABLE_USER[i]] is DBNull ? "" : (string)userRow[COLS_TABLE_USER[i]];
                    usuario.dataNascimento = !(userRow[COLS_TABLE_USER[++i]] is DBNull) ? (string)userRow[COLS_TABLE_USER[i]] : "";
                    usuario.cbo = !(userRow[COLS_TABLE_USER[++i]] is DBNull) ? (string)userRow[COLS_TABLE_USER[i]] : "";
                    // The password is compared with an exact, case-sensitive Equals, and a
                    // mismatch discards the user. If several rows share the login, the result
                    // follows the last row read.
                    if (!usuario.senha.Equals(senha))
                    {
                        usuario = null;
                        continue;
                    }
                    if (!(dhAtualizacao is DBNull))
                    {
                        usuario.dhAtualizacao = DateTime.ParseExact(dhAtualizacao.ToString(), "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                    }
                }
            } catch (Exception) {
                // Errors reach the caller unchanged.
                throw;
            }
            return usuario;
        }

        public void updateConfigParams(ConfigVO config){
            Dictionary<String,Object> data = new Dictionary<String,Object>();
            // Updates the config row with config.id. A dhUltimaAtualizacao at MinValue is written
            // as NULL, while dhAtualizacaoContainer is formatted and written whatever its value.
            data.Add(COLS_TABLE_CONFIG[Array.IndexOf(COLS_TABLE_CONFIG, "dh_ultima_atualizacao")], config.dhUltimaAtualizacao != DateTime.MinValue
                    ? config.dhUltimaAtualizacao.ToString("yyyyMMdd HH:mm:ss",CultureInfo.InvariantCulture)
                    : null);
            data.Add(COLS_TABLE_CONFIG[Array.IndexOf(COLS_TABLE_CONFIG, "frequencia_atualizacao")],config.frequenciaAtualizacao);
            data.Add(COLS_TABLE_CONFIG[Array.IndexOf(COLS_TABLE_CONFIG, "dh_atualizacao_container")], config.dhAtualizacaoContainer.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture));
            dbOpenHelper.Update(DB_TABLE_CONFIG, data, "id = "+config.id);
        }

        public long insertConfigParams(ConfigVO config){
            // Inserts a config row and returns what Insert returns. An unset dhUltimaAtualizacao
            // leaves that column out of the insert, and an unset dhAtualizacaoContainer is written
            // as NULL.
            Dictionary<String,Object> data = new Dictionary<String,Object>();
            if ( config.dhUltimaAtualizacao != DateTime.MinValue) {
                data.Add(COLS_TABLE_CONFIG[Array.IndexOf(COLS_TABLE_CONFIG,  "dh_ultima_atualizacao")], config.dhUltimaAtualizacao.ToString("yyyyMMdd HH:mm:ss",CultureInfo.InvariantCulture));
            }
            data.Add(COLS_TABLE_CONFIG[Array.IndexOf(COLS_TABLE_CONFIG, "frequencia_atualizacao")],config.frequenciaAtualizacao);
            data.Add(COLS_TABLE_CONFIG[Array.IndexOf(COLS_TABLE_CONFIG, "dh_atualizacao_container")], config.dhAtualizacaoContainer != DateTime.MinValue
                    ? config.dhAtualizacaoContainer.ToString("yyyyMMdd HH:mm:ss",CultureInfo.InvariantCulture)
                    : null);
            return dbOpenHelper.Insert(DB_TABLE_CONFIG,data);
        }

        public ConfigVO getConfigParams()
        {
			// Returns the first config row, or null when the table is empty. Exceptions, parse
			// failures included, are printed and then rethrown.
			ConfigVO config = null;

			try {   
			    
                DataTable dt = dbOpenHelper.GetDataTable("select * from " + DB_TABLE_CONFIG);
			    foreach (DataRow configRow in dt.Rows) {
					config = new ConfigVO();
                    int i = 0;
			        // id is parsed from its text form, so any numeric column type works.
			        config.id = int.Parse(configRow[COLS_TABLE_CONFIG[i++]].ToString());
			        Object dhUltimaAtualizacaoObj = configRow[COLS_TABLE_CONFIG[i++]];
			        if (!(dhUltimaAtualizacaoObj is DBNull)) {
                        config.dhUltimaAtualizacao = DateTime.ParseExact(dhUltimaAtualizacaoObj.ToString(),"yyyyMMdd HH:mm:ss",CultureInfo.InvariantCulture);
					}
			        Object frequenciaObj = configRow[COLS_TABLE_CONFIG[i++]];
			        if( !(frequenciaObj is DBNull) ) {
                        config.frequenciaAtualizacao = Convert.ToInt32(frequenciaObj.ToString()); 
                    }
			        // An empty or NULL dh_atualizacao_container, since DBNull prints as empty,
			        // stops the mapping and leaves that field at its default. The config object is
			        // still returned.
			        String dhAtualizacaoContainer = configRow[COLS_TABLE_CONFIG[i++]].ToString();
                    if ( string.IsNullOrEmpty(dhAtualizacaoContainer)) {
                        break;
                    }
			        config.dhAtualizacaoContainer = DateTime.ParseExact(dhAtualizacaoContainer, "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
					break;
				}
			} catch( Exception e ){
                System.Console.WriteLine(e.Message);
                throw;
            }

			return config;
		}

        public ContainerVO getContainerPorId(long id)
        {
            // Loads a container by non-nullable id using select * and the names from
            // COLS_TABLE_CONTAINER. Returns null when no row matches.
            ContainerVO container = null;
            DataTable dt = dbOpenHelper.GetDataTable("select * from "+DB_TABLE_CONTAINER+" where id = "+ id);
            foreach (DataRow componenteRow in dt.Rows) {
                int i = 0;
                container = new ContainerVO();
                container.id = (long)componenteRow[COLS_TABLE_CONTAINER[i++]];
                container.titulo = (string)componenteRow[COLS_TABLE_CONTAINER[i++]];
                // obrigatorio is read as a long here and compared with ContainerVO.OBRIGATORIO.
                long o = (long)componenteRow[COLS_TABLE_CONTAINER[i++]];
                container.obrigatorio = (o == ContainerVO.OBRIGATORIO ? true : false);
                container.tipo = int.Parse(componenteRow[COLS_TABLE_CONTAINER[i++]].ToString());
                container.descricao = componenteRow[COLS_TABLE_CONTAINER[i++]].ToString();
                container.ordem = int.Parse(componenteRow[COLS_TABLE_CONTAINER[i++]].ToString());
                Object repetivel = componenteRow[COLS_TABLE_CONTAINER[i++]];
                container.repetivel = (repetivel != null) && (int.Parse(repetivel.ToString()) > 0 ? true : false);
                // Skips container_id, which is not mapped onto the VO.
                i++;
                Object estrutura = componenteRow[COLS_TABLE_CONTAINER[i++]];
                // A NULL estrutura leaves container.estrutura unset, while the other fields are
                // already filled in.
                if (estrutura is DBNull) { break;}
                byte[] estruturaBytes = (byte[])estrutura;
                container.estrutura = Encoding.UTF8.GetString(estruturaBytes,0,estruturaBytes.Length);
                break;
            }

            return container;
        }

        public InfoRetornoContainerVO getContainerDetalhadoPorId( long idContainer ) {
            // Deserialises a container's stored structure into an InfoRetornoContainerVO. The
            // lookup result is used before the try block, so an id with no row throws rather than
            // returning an empty result.
            ContainerVO container = getContainerPorId(idContainer);
            //getXML do InfoContainer
            InfoRetornoContainerVO info = new InfoRetornoContainerVO();
            String iStr = container.estrutura;

            try
            {
                // A blank structure skips deserialisation and returns a fresh, empty
                // InfoRetornoContainerVO. XML that fails to deserialise is printed, and the same
                // empty object is returned.
                if (iStr != null && iStr.Trim().Length > 0)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(InfoRetornoContainerVO));
                    XmlReader xmlReader = XmlReader.Create(new StringReader(iStr));
                    info = (InfoRetornoContainerVO)serializer.Deserialize(xmlReader);
                }
            } catch(Exception e){
                System.Console.Write(e.Message);
            }

            return info;

        }

        public InstanciaVO getInstanciaPorId(long id)
        {

            InstanciaVO instancia = null;

            // Loads one instance by local id, or returns null when none exists. enviado and
            // usuario_id are skipped, and container is a stub holding only its id.
            DataTable dt = dbOpenHelper.GetDataTable("select * from " + DB_TABLE_INSTANCIA + " where id = " + id);
            foreach (DataRow instanciaRow in dt.Rows)
            {
                int i = 0;
                instancia = new InstanciaVO();
                instancia.id = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                // id_server is cast directly to long, so this reader needs it non-NULL;
                // getInstanciasPorUsuarioContainer maps NULL to 0 instead.
                instancia.id_server = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                String dhCriacao = instanciaRow[COLS_TABLE_INSTANCIA[i++]].ToString();
                instancia.dhCriacao = DateTime.ParseExact(dhCriacao, "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                Object dhAlteracaoObj = instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                if (!(dhAlteracaoObj is DBNull) && dhAlteracaoObj.ToString().Trim() != "") {
                    instancia.dhAlteracao = DateTime.ParseExact(dhAlteracaoObj.ToString(), "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                }
                i++; //enviado
                instancia.latitude = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.longitude = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.descricao = instanciaRow[COLS_TABLE_INSTANCIA[i++]].ToString();
                instancia.identificacao = instanciaRow[COLS_TABLE_INSTANCIA[i++]].ToString();
                Object status = instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                // status is parsed from text into a byte, so stored values must lie between 0 and
                // 255.
                if (!(status is DBNull)) { instancia.status = byte.Parse(status.ToString()); }
                i++; //usuario_id

                ContainerVO container = new ContainerVO();
                container.id = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.container = container;
            }
            return instancia;
        }

        public List<InstanciaVO> getInstanciasPorUsuarioContainer(long usuarioId, long containerId)
        {
            List<InstanciaVO> instancias = new List<InstanciaVO>();

            // Lists a user's instances for one container, tolerating NULL in id_server,
            // dh_alteracao, enviado, descricao and identificacao.
            DataTable dt = dbOpenHelper.GetDataTable("select * from "+ DB_TABLE_INSTANCIA +" where usuario_id = " + usuarioId + " and container_id = "+ containerId);
            foreach (DataRow instanciaRow in dt.Rows) {
            	InstanciaVO instancia = new InstanciaVO();
                int i = 0;
                instancia.id = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                Object id_server = instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                // A NULL id_server becomes 0, the value that deleteInstanciaNaoEnviada treats as
                // not yet on the server.
                if( id_server is DBNull ){
                    instancia.id_server = 0;
                } else {
                    instancia.id_server = long.Parse( id_server.ToString() );
                }
                instancia.dhCriacao = DateTime.ParseExact((string)instanciaRow[COLS_TABLE_INSTANCIA[i++]],"yyyyMMdd HH:mm:ss",CultureInfo.InvariantCulture);
                Object dhAlteracaoObj = instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                if (!(dhAlteracaoObj is DBNull) && dhAlteracaoObj.ToString().Trim() != "") {
                    instancia.dhAlteracao = DateTime.ParseExact((string)dhAlteracaoObj, "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                }
                Object enviado = instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                if( enviado is DBNull ){
                    instancia.enviado = false;
                } else {
                    // Only a stored enviado of exactly 1 counts as sent; 0, 2 and NULL all give
                    // false.
                    instancia.enviado = (long.Parse( enviado.ToString() ) == 1 ? true : false);
                }
                instancia.latitude = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.longitude = (long) instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                Object descricaoObj = instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.descricao =  descricaoObj is DBNull? string.Empty: descricaoObj as string;
                Object identObj = instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.identificacao = identObj is DBNull ? string.Empty : identObj as string; ;
                instancia.status = (byte)((long)instanciaRow[COLS_TABLE_INSTANCIA[i++]]);
                i++; //usuario_id
                
                ContainerVO container = new ContainerVO();
                container.id = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.container = container;
                instancias.Add(instancia);
            }
            return instancias;
        }

        public List<InstanciaVO> getInstanciasPorUsuario(long usuarioId)
        {
            List<InstanciaVO> instancias = new List<InstanciaVO>();
            // Lists a user's instances. enviado must be present because it goes through int.Parse,
            // and each instance gets a stub UsuarioVO holding only usuarioId.
            DataTable dt = dbOpenHelper.GetDataTable("select * from "+ DB_TABLE_INSTANCIA +" where usuario_id = "+usuarioId);
            foreach (DataRow instanciaRow in dt.Rows) {
                InstanciaVO instancia = new InstanciaVO();
                int i = 0;
                instancia.id = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.id_server = (long) instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.dhCriacao = DateTime.ParseExact((string)instanciaRow[COLS_TABLE_INSTANCIA[i++]],"yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                Object dhAlteracaoObj = instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                if (!(dhAlteracaoObj is DBNull)) {
                    instancia.dhAlteracao = DateTime.ParseExact(dhAlteracaoObj.ToString(), "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                }
                // enviado is true only for 1 here, while
                // getTodasInstanciasMaterializadasPorUsuario accepts any positive value.
                instancia.enviado = int.Parse((instanciaRow[COLS_TABLE_INSTANCIA[i++]]).ToString()) == 1 ? true : false;
                instancia.latitude = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.longitude = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.descricao = (string)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.identificacao = (string)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                Object status = instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                if (!(status is DBNull)) { instancia.status = byte.Parse(status.ToString()); }
                i++; //usuario_id

                UsuarioVO user = new UsuarioVO();
                user.id = usuarioId;
                instancia.usuario = user;

                ContainerVO container = new ContainerVO();
                container.id = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.container = container;
                instancias.Add(instancia);
            }
            return instancias;
        }

        public List<ValorVO> getValoresPorInstancia(long instanciaId)
        {
            // Loads all values of an instance through recuperaListaValores.
            DataTable dt = dbOpenHelper.GetDataTable("select * from " + DB_TABLE_VALOR + " where instancia_id = " + instanciaId);
            List<ValorVO> valores = recuperaListaValores(dt);
            return valores;
        }

        public List<ValorVO> getValoresPorInstanciaCompID(long instanciaId, Dictionary<int, ComponenteVO> compIds)
        {
            // Restricts an instance's values to the component ids used as keys of compIds; the
            // ComponenteVO entries themselves are not read.
            String compIdIn = "";
            Dictionary<int,ComponenteVO>.KeyCollection.Enumerator en =  compIds.Keys.GetEnumerator();
            // Joins the keys with commas. Keys 4 and 9 give 4, 9 and the clause componente_id in
            // (4, 9). Both the count test and MoveNext bound the loop.
            for (int i = 0; i < compIds.Keys.Count && en.MoveNext() ; i++ ) {
                if ( i > 0 ) {
                    compIdIn += ", ";
                }
                compIdIn += en.Current;
            }

            DataTable dt = null;

            //no caso de nao ter nada em compIds, deve retornar todos!!!
            if ( compIds.Keys.Count == 0)
            {
                dt =  dbOpenHelper.GetDataTable("select * from "+ DB_TABLE_VALOR +
						    			        " where instancia_id = " + instanciaId);
            } else 
            {
            	dt = dbOpenHelper.GetDataTable("select * from "+ DB_TABLE_VALOR +
						    			        " where instancia_id = " + instanciaId +
											    " and componente_id in ("+ compIdIn +")");
            }
            
			List<ValorVO> valores = recuperaListaValores(dt);
            return valores;
        }

        public DataTable getValoresPorInstanciaCompIDListagem(long instanciaId, Dictionary<int, ComponenteVO> compIds)
        {
            // For one instance, pairs every value of component 35 with every value of component 32
            // from the same instance. The pairs are returned as columns nome and cns in a raw
            // DataTable.
            String query = @"SELECT vlr1.valor nome, vlr2.valor cns
                                  from valor vlr1 
                                  inner join valor vlr2 on vlr1.instancia_id = vlr2.instancia_id
                                  where vlr1.instancia_id = "+instanciaId+@" and vlr1.componente_id = 35 and vlr2.componente_id = 32";
           DataTable dt = dbOpenHelper.GetDataTable(query);

            return dt;
        }

        /// <summary>
        /// Shared mapper for valor rows, used by getValoresPorInstancia and
        /// getValoresPorInstanciaCompID. Titles are not read, and componente, container and
        /// containerRepetivel are set only as id stubs when their columns are not NULL.
        /// </summary>
        private static List<ValorVO> recuperaListaValores(DataTable dt)
        {
            List<ValorVO> valores = new List<ValorVO>();
            foreach ( DataRow valRow in dt.Rows)
            {
                ValorVO valor = new ValorVO();
                int i = 0;
                valor.id = (long)valRow[COLS_TABLE_VALOR[i++]];
                valor.valor = (string)valRow[COLS_TABLE_VALOR[i++]];
                valor.dhCriacao = DateTime.ParseExact((string)valRow[COLS_TABLE_VALOR[i++]],"yyyyMMdd HH:mm:ss",CultureInfo.InvariantCulture);
                Object dhAlteracaoObj = valRow[COLS_TABLE_VALOR[i++]];
                if ( !(dhAlteracaoObj is DBNull) && dhAlteracaoObj.ToString() != "" ) {
                    valor.dhAlteracao = DateTime.ParseExact(dhAlteracaoObj.ToString(), "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                }
                Object linhaObj = valRow[COLS_TABLE_VALOR[i++]];
                // linha is kept only when positive; 0 or NULL leave the VO default. The cast means
                // the cell must come back as a 64-bit integer.
                if ( !(linhaObj is DBNull) && (long)linhaObj > 0)
                {
                    valor.linha = int.Parse( linhaObj.ToString() );
                }
                i++; //instancia_id
                Object compIdObj = valRow[COLS_TABLE_VALOR[i++]];

                if ( !(compIdObj is DBNull) ) {
                    ComponenteVO component = new ComponenteVO();
                    // Convert.ToInt64 accepts any numeric cell for componente_id, whereas
                    // container_id is cast directly to long.
                    component.id = Convert.ToInt64(compIdObj);
                    valor.componente = component;
                }

                Object contIdObj = valRow[COLS_TABLE_VALOR[i++]];
                if ( !(contIdObj is DBNull) ) {
                    ContainerVO cont = new ContainerVO();
                    cont.id = (long)contIdObj;
                    valor.container = cont;
                }

                Object contRepId = valRow[COLS_TABLE_VALOR[i++]];
                if ( !(contRepId is DBNull) ) {
                    ContainerVO contRepetivel = new ContainerVO();
                    contRepetivel.id = long.Parse( contRepId.ToString());
                    valor.containerRepetivel = contRepetivel;
                }
                valores.Add(valor);
            }
            return valores;
        }

        public List<ValorVO> getValoresPorInstanciaContainerRepetivel(long instanciaId, long containerId)
        {
            // Loads the values of one repeatable container inside an instance, with their titles
            // and a map key for each value.
            List<ValorVO> valores = new List<ValorVO>();

            DataTable dt = dbOpenHelper.GetDataTable("select * from " + DB_TABLE_VALOR + " where instancia_id = " + instanciaId +
														" and container_repetivel_id =  " + containerId );
            foreach (DataRow valorRow in dt.Rows) {
                ValorVO valor = new ValorVO();
                int i = 0;
                valor.id = (long)valorRow[COLS_TABLE_VALOR[i++]];
                valor.valor = (string)valorRow[COLS_TABLE_VALOR[i++]];
                valor.dhCriacao = DateTime.ParseExact((string)valorRow[COLS_TABLE_VALOR[i++]],"yyyyMMdd HH:mm:ss",CultureInfo.InvariantCulture);
                Object dhAlteracaoObj = valorRow[COLS_TABLE_VALOR[i++]];
                if ( !(dhAlteracaoObj is DBNull) && dhAlteracaoObj.ToString().Trim().Length > 0 ) {
                    valor.dhAlteracao = DateTime.ParseExact((string)dhAlteracaoObj, "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                }
                Object linhaObj = valorRow[COLS_TABLE_VALOR[i++]];
                if ( !(linhaObj is DBNull) ) {
                    valor.linha = int.Parse( linhaObj.ToString() );
                }
                i++; //instancia_id

                Object compId = valorRow[COLS_TABLE_VALOR[i++]];
                // componente and container stubs are created even for NULL ids, so the titles
                // below can be attached without null checks; those ids then keep their defaults.
                ComponenteVO component = new ComponenteVO();
                if ( !(compId is DBNull) ) {
                    component.id = (long)compId;
                }
                valor.componente = component;

                Object contId = valorRow[COLS_TABLE_VALOR[i++]];
                ContainerVO cont = new ContainerVO();
                if ( !(contId is DBNull) ) {
                    cont.id = (long) contId;
                }
                valor.container = cont;

                // The VO is added before its remaining fields are set. The list holds the
                // reference, so the later assignments still show up in it.
                valores.Add( valor );

                Object contRepId = valorRow[COLS_TABLE_VALOR[i++]];

                if ( !(contRepId is DBNull) ) {
                    ContainerVO contRepetivel = new ContainerVO();
                    contRepetivel.id = long.Parse( contRepId.ToString());
                    valor.containerRepetivel = contRepetivel;
                    // The key prefers the component id and falls back to the container id.
                    // Componente 7 on linha 2 gives comp7 2; a non-positive component id with
                    // container 12 on linha 1 gives cont12 1. No key is set without a
                    // container_repetivel_id or when neither id is positive.
                    if( valor.componente.id > 0 ) {
                        valor.chaveMapValores = "comp" + valor.componente.id + " " + valor.linha;
                    }else if( valor.container.id > 0 ) {
                        valor.chaveMapValores = "cont" + valor.container.id + " " + valor.linha;
                    }
                 }

                 Object containerTitulo = valorRow[COLS_TABLE_VALOR[i++]];
                 if (!(containerTitulo is DBNull))
                 {
                     valor.container.titulo = (string)containerTitulo;
                 }

                 Object componenteTitulo = valorRow[COLS_TABLE_VALOR[i++]];
                 if (!(componenteTitulo is DBNull))
                 {
                     valor.componente.nome = (string)componenteTitulo;
                 }
            }

            return valores;

        }

        public IList<InstanciaVO> getTodasInstanciasMaterializadasPorUsuario(UsuarioVO usuario)
        {
            // Loads every instance of the user with all its values, running one extra query per
            // instance. It then swaps ids so that id holds the server id.
            IList<InstanciaVO> instancias = new List<InstanciaVO>();

            DataTable dt = dbOpenHelper.GetDataTable("select * from " + DB_TABLE_INSTANCIA + " where usuario_id = " + usuario.id);
            foreach (DataRow instanciaRow in dt.Rows) {
            	InstanciaVO instancia = new InstanciaVO();
            	int i = 0;
                instancia.id = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.id_server = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.dhCriacao = DateTime.ParseExact((string)instanciaRow[COLS_TABLE_INSTANCIA[i++]],"yyyyMMdd HH:mm:ss",CultureInfo.InvariantCulture);
                Object dhAlteracaoObj = instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                if (!(dhAlteracaoObj is DBNull)) {
                    instancia.dhAlteracao = DateTime.ParseExact(dhAlteracaoObj.ToString(), "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                }
                // Any positive enviado counts as sent here.
                instancia.enviado = int.Parse((instanciaRow[COLS_TABLE_INSTANCIA[i++]]).ToString()) > 0? true : false;
                instancia.latitude = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.longitude = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.descricao = instanciaRow[COLS_TABLE_INSTANCIA[i++]] as string;
                instancia.identificacao = instanciaRow[COLS_TABLE_INSTANCIA[i++]] as string;
                instancia.status = (byte)((long)instanciaRow[COLS_TABLE_INSTANCIA[i++]]);
                i++; //usuario_id
                ContainerVO container = new ContainerVO();
                container.id = (long)instanciaRow[COLS_TABLE_INSTANCIA[i++]];
                instancia.container = container;
                instancia.usuario = usuario;
                DataTable dtValores = dbOpenHelper.GetDataTable("select * from " + DB_TABLE_VALOR + " where instancia_id = " + instancia.id);
                foreach (DataRow valorRow in dtValores.Rows) {
                    ValorVO valor = new ValorVO();
                    int j = 0;
                    valor.id = (long)valorRow[COLS_TABLE_VALOR[j++]];
                    valor.valor = (string)valorRow[COLS_TABLE_VALOR[j++]];
                    valor.dhCriacao = DateTime.ParseExact((string)valorRow[COLS_TABLE_VALOR[j++]],"yyyyMMdd HH:mm:ss",CultureInfo.InvariantCulture);

                    Object dhAlteracaoObjValor = valorRow[COLS_TABLE_VALOR[j++]];
                    if ( !(dhAlteracaoObjValor is DBNull) ) {
                        valor.dhAlteracao = DateTime.ParseExact(dhAlteracaoObjValor.ToString(), "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
                    }
                    Object l = valorRow[COLS_TABLE_VALOR[j++]];
                    // linha becomes 0 for NULL, so every value gets an explicit line, unlike in
                    // recuperaListaValores.
                    valor.linha = l is DBNull ? 0 : int.Parse( l.ToString() );
                    j++;//instancia_id


                    ComponenteVO component = new ComponenteVO();
                    Object compId = valorRow[COLS_TABLE_VALOR[j++]];
                    if ( !(compId is DBNull) ) {
                        component.id = (long)compId;
                    }
                    valor.componente = component;
                    
                    ContainerVO containerVal = new ContainerVO();
                    // container_id is cast without a DBNull check; insertOrUpdateValor writes 0
                    // rather than NULL when there is no container. Titles and containerRepetivel
                    // are not loaded.
                    containerVal.id = (long)valorRow[COLS_TABLE_VALOR[j++]];
                    valor.container = containerVal;
                    instancia.valores.Add( valor );
                }

                // The local id moves to id_local, and id becomes the server id, or 0 when the
                // instance was never sent. Local 8 with id_server 120 gives id 120; local 9 with
                // id_server 0 gives id 0.
                instancia.id_local = instancia.id;
                instancia.id = instancia.id_server > 0 ? instancia.id_server : 0;

                instancias.Add(instancia);
            }

            return instancias;
        }

        private static string escapaAspas(string valor)
        {
            // Doubles single quotes so a value can sit inside a SQL string literal: d'agua becomes
            // d''agua. Null stays null, which adds nothing when concatenated into a query.
            return valor == null ? null : valor.Replace("'", "''");
        }

    }
}
