/*
 * Connects the local database to the HTTP service. Reads use the DBHelper cache while it is fresh
 * enough; otherwise a GET fetches XML, which is deserialized into InfoRetorno objects and written
 * back to the cache. Outbound, each locally stored instance is serialized and POSTed, and the
 * reply decides whether the local row is marked as sent or deleted. Freshness comes from the
 * ConfigVO row (last container refresh and a frequency in hours) and from each user's own update
 * time. Success is reported as codigo 0 and failure as codigo 1 with a mensagem, though some
 * network failures are thrown to the caller instead.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.Collections;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia;
using System.Data;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using RASAD_Mob;
using RASAD_Mob.Properties;
using System.Linq;

/*
 * esta classe é a responsável em retornar os resultados que vem como xml dos serviços de webservice,
 * um questionário / módulo é vinculado a um usuário, após o usuário se autenticar é feita uma requisição HTTP (GET)
 * para resgatar tudo o que ele pode preencher. Esta requisição retorna um WSContainerVO (xml)
 * e é convertida para um objeto.
 */

namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.usuario
{
    class WebServiceFetcher
    {
        
        /// <summary>
        /// GET callers append their arguments straight after the trailing slash, e.g. this path
        /// followed by "42" for container 42.
        /// </summary>
        private const String METODO_INSTANCIAS_USUARIO_CONTAINER = "/instanciaService/instanciaPorUsuarioContainer/";
        private const String METODO_CONTAINER_DETALHADO = "/containerService/containerIdMaterializado/";
        private const String METODO_USUARIO_AUTENTICAR = "/instanciaService/autenticarUsuario/";
        private const String METODO_CONTAINER_USUARIO = "/containerService/todosPorUserId/";
        private const String METODO_INSERT_UPDATE_INSTANCIA = "/instanciaService/insereInstancia";
        private const String CAMINHO_ARQUIVO = "Program Files/questionariosmsau";
        /// <summary>
        /// Set only by the one-argument constructor; sincronizarAmbiente,
        /// getInstanciaPorUsuarioContainerLocal, getInstanciaPorUsuarioLocal and
        /// getInstanciasPorUsuarioContainer read it, so they need that constructor.
        /// </summary>
        UsuarioVO usuario;

        /// <summary>
        /// The key argument is not consulted: the value always comes from
        /// rasadmob.url_servidor_web_inquiry, and an empty string is returned if reading it throws,
        /// leaving ChamadaHttpPost with only the service path as its URL.
        /// </summary>
        public String ReadResourceValue(String key)
        {
            String retorno = String.Empty;
            try
            {
                retorno = rasadmob.url_servidor_web_inquiry;
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
                retorno = String.Empty;
            }

            return retorno;
        }

        public WebServiceFetcher(UsuarioVO usuario)
        {
            this.usuario = usuario;
        }

        public WebServiceFetcher() { }

        /// <summary>
        /// Cache first: a stored container with codigo 0 is returned with no network access.
        /// Otherwise the detailed container is fetched, deserialized and stored together with its
        /// raw XML. Any exception along the way yields a fresh reply with codigo 1, not the earlier
        /// cache lookup.
        /// </summary>
        public InfoRetornoContainerVO getContainerDetalhado(long containerId, DBHelper db)
        {
            InfoRetornoContainerVO retorno = db.getContainerDetalhadoPorId(containerId);
            if (retorno.codigo == 0 && retorno.container != null)
            {
                return retorno;
            }
            
            retorno = new InfoRetornoContainerVO();

            String params_ = "" + containerId;
            try
            {
                String resultado = ChamadaHttpGet(METODO_CONTAINER_DETALHADO, params_);
                retorno = deserializar<InfoRetornoContainerVO>(resultado, retorno);
                db.insertUpdateContainer(retorno.container, resultado);
            }
            catch (Exception e)
            {
                retorno.codigo = 1;
                retorno.mensagem = "erro ao buscar informações: " + e.Message;
            }

            return retorno;
        }


        /// <summary>
        /// Order matters: local instances are pushed first, then the container list is refreshed
        /// with sincronizacao forced to true. Only the push result is returned; the refresh outcome
        /// is dropped, although an exception from its first request still propagates.
        /// </summary>
        public InfoRetornoInstanciaVO sincronizarAmbiente(DBHelper db)
        {
            InfoRetornoInstanciaVO retorno = enviarInfoInstancias(db, this.usuario);

            getRelacaoQuestionariosPorUsuario(usuario, db,true);

            return retorno;
        }

        /// <summary>
        /// POSTs every materialized instance of the user. ChamadaHttpPost turns transport failures
        /// into a reply with codigo 1, so a network error counts as a failed reply and the loop
        /// goes on to the next instance; only a serialization or parse failure stops the loop.
        /// Example: replies 0, 1, 0 set falha from the second reply and leave retorno at codigo 0,
        /// so the second reply is returned.
        /// </summary>
        private InfoRetornoInstanciaVO enviarInfoInstancias(DBHelper db, UsuarioVO usuario)
        {
            IList<InstanciaVO> todasInstanciasPorUsuario = db.getTodasInstanciasMaterializadasPorUsuario(usuario);
            InfoRetornoInstanciaVO retorno = new InfoRetornoInstanciaVO();
            retorno.codigo = 0;
            retorno.mensagem = "Instâncias sincronizadas com sucesso";
            InfoRetornoInstanciaVO falha = null;
            foreach (InstanciaVO instancia in todasInstanciasPorUsuario)
            {
                String mensagemWebRequest = null;
                try
                {
                    mensagemWebRequest = serializar<InstanciaVO>(instancia);
                }
                catch (Exception e)
                {
                    retorno.codigo = 1;
                    retorno.mensagem = "erro: " + e.Message;
                    break;
                }
                String resultado = ChamadaHttpPost(METODO_INSERT_UPDATE_INSTANCIA, mensagemWebRequest);
                try
                {
                    // retorno is replaced by each new reply; if parsing throws, it keeps the
                    // previous reply and the error text is appended to that reply's message.
                    retorno = deserializar<InfoRetornoInstanciaVO>(resultado, retorno);
                }
                catch (Exception e)
                {
                    retorno.mensagem += ":" + e.Message;
                    retorno.codigo = 1;

                    break;
                }
                // For a pending instance, the reply's instancia.id is stored as its server id; a
                // finalized instance is removed from the device. Instances with any other status
                // are left as they are.
                if (retorno.codigo == 0)
                {
                    if (instancia.status == InstanciaVO.STATUS_PENDENTE)
                    {
                        db.alteraStatusInstanciaEnviado(instancia.id_local, retorno.instancia.id);
                    }
                    else if(instancia.status == InstanciaVO.STATUS_FINALIZADO)
                    {
                        db.deleteInstanciaEnviada(instancia.id_local);
                    }
                }
                else
                {
                    falha = retorno;
                }
            }
            // a reply with an error code is not hidden by a later one that succeeds
            return falha != null && retorno.codigo == 0 ? falha : retorno;
        }

        /// <summary>
        /// Returns cached containers unless a refresh is due. A refresh happens when it is forced;
        /// when the list has never been refreshed and the frequency is 0 (the default
        /// getParametrosConfiguracao creates); when the last refresh is more than
        /// frequenciaAtualizacao hours old (frequency 24, last refresh 30 hours ago: 30 &gt; 24);
        /// or when the cache holds no containers. After a first refresh, a frequency of 0 stops
        /// automatic refreshes.
        /// </summary>
        public InfoRetornoContainerVO getRelacaoQuestionariosPorUsuario(UsuarioVO usr, DBHelper db,bool sincronizacao)
        {
            /*
             * primeiro olha se a informação existe cacheada, se sim, retorna este conteúdo.
             * depois checa se precisa atualizar, se for preciso atualizar, chama o servidor 
             * web , se nao for preciso atualizar retorna a informação do dispositivo
             */
            InfoRetornoContainerVO retorno = db.getContaineresPorUsuario(usr.id);
            ConfigVO parametros;
            parametros = getParametrosConfiguracao();
            InfoRetornoContainerVO serviceRetorno = new InfoRetornoContainerVO();

            if(sincronizacao == true || 
                (parametros.dhAtualizacaoContainer.Equals(DateTime.MinValue) && parametros.frequenciaAtualizacao == 0) || 
                (parametros.dhAtualizacaoContainer.Equals(DateTime.MinValue) == false 
                    && parametros.frequenciaAtualizacao > 0 && 
                    (DateTime.Now - parametros.dhAtualizacaoContainer).TotalHours > (int)parametros.frequenciaAtualizacao) 
                ||
                retorno.containeres.Count < 1)
            {
                // This request is outside the try, so its network exceptions reach the caller
                // instead of becoming codigo 1.
                String resultado = ChamadaHttpGet(METODO_CONTAINER_USUARIO, String.Format("{0}", usr.id));
                try
                {
                    // The refresh time is saved before the reply is parsed, so a reply that fails
                    // to parse still restarts the refresh interval.
                    parametros.dhAtualizacaoContainer = DateTime.Now;
                    db.updateConfigParams(parametros);
                    serviceRetorno = deserializar<InfoRetornoContainerVO>(resultado, serviceRetorno);
                    // Each listed container costs one more GET for its detailed structure; an
                    // exception midway keeps the containers already stored but returns codigo 1.
                    foreach (ContainerVO container in serviceRetorno.containeres)
                    {
                        String estrutura = ChamadaHttpGet(METODO_CONTAINER_DETALHADO, String.Format("{0}", container.id));
                        db.insertUpdateContainer(container, estrutura);
                        db.insertUsuarioContainer(usr.id, container.id);
                    }
                }
                catch (Exception e)
                {
                    serviceRetorno.codigo = 1;
                    serviceRetorno.mensagem = "erro ao sincronizar dispositivo: " + e.Message;
                }
            }
            else
            {
                // The cached object itself is returned, with its codigo and mensagem overwritten.
                serviceRetorno = retorno;
                serviceRetorno.codigo = 0;
                serviceRetorno.mensagem = "Questionários recuperados";
            }

            return serviceRetorno;
        }

        /// <summary>
        /// Reads the configuration through the DBHelper singleton. If there is none, it inserts a
        /// default (never refreshed, frequency 0) and keeps the id from the insert, so later calls
        /// find that row.
        /// </summary>
        public ConfigVO getParametrosConfiguracao()
        {
            ConfigVO configuracao = DBHelper.getInstance().getConfigParams();
            if (configuracao == null)
            {
                configuracao = new ConfigVO();
                configuracao.dhUltimaAtualizacao = DateTime.Now;
                configuracao.dhAtualizacaoContainer = DateTime.MinValue;
                configuracao.frequenciaAtualizacao = 0;
                configuracao.id = (int) DBHelper.getInstance().insertConfigParams(configuracao);
            }

            return configuracao;
        }

        /// <summary>
        /// Reads from the local database through DBHelper.getInstance(), not from the service, for
        /// the stored user and the given container; an exception becomes codigo 1 with its message
        /// appended.
        /// </summary>
        public InfoRetornoInstanciaVO getInstanciaPorUsuarioContainerLocal(long containerId, DBHelper db)
        {
            /*
             * efetua a chamada do método no arquivo InstanciaService, retorna todas as instâncias já finalizadas e em finalizadas
             * por um usuário em um determinado container (questionário/módulo)
             */
            InfoRetornoInstanciaVO retorno = new InfoRetornoInstanciaVO();
            try
            {
                List<InstanciaVO> listaLocal = DBHelper.getInstance().getInstanciasPorUsuarioContainer(this.usuario.id, containerId);
                retorno.codigo = 0;
                retorno.mensagem = "instancias recuperadas";
                retorno.instancias.Clear();
                retorno.instancias = listaLocal;
            }
            catch (Exception er)
            {
                retorno.codigo = 1;
                retorno.mensagem = "Erro recuperando instâncias: " + er.Message;
            }
            return retorno;
        }

        /// <summary>
        /// Same as the container variant, but across all containers and through the db argument;
        /// the rows are copied into the reply's own list.
        /// </summary>
        public InfoRetornoInstanciaVO getInstanciaPorUsuarioLocal(DBHelper db)
        {
            InfoRetornoInstanciaVO retorno = new InfoRetornoInstanciaVO();
            try
            {
                IList<InstanciaVO> listaLocal = db.getInstanciasPorUsuario(this.usuario.id);
                retorno.codigo = 0;
                retorno.mensagem = "instancias recuperadas";
                retorno.instancias.Clear();
                retorno.instancias.AddRange(listaLocal);
            }
            catch (Exception er)
            {
                retorno.codigo = 1;
                retorno.mensagem = "Erro recuperando instâncias: " + er.Message;
            }
            return retorno;
        }

        /// <summary>
        /// This and the next two methods pass straight through to db, so its result and any
        /// exception reach the caller unchanged.
        /// </summary>
        public List<ValorVO> getValoresPorInstanciaLocal(long instanciaId, DBHelper db)
        {
            List<ValorVO> retorno = new List<ValorVO>();
            
            retorno = db.getValoresPorInstancia(instanciaId);
            
            return retorno;
        }

        public List<ValorVO> getValoresPorInstanciaLocalCompID(long instanciaId, Dictionary<int, ComponenteVO> compIds, DBHelper db)
        {
            List<ValorVO> retorno = new List<ValorVO>();

            retorno = db.getValoresPorInstanciaCompID(instanciaId, compIds);

            return retorno;
        }

        public DataTable getValoresPorInstanciaLocalCompIDListagem(long instanciaId, Dictionary<int, ComponenteVO> compIds, DBHelper db)
        {
            DataTable retorno = db.getValoresPorInstanciaCompIDListagem(instanciaId, compIds);

            return retorno;
        }

        /// <summary>
        /// Asks the server for this user's instances in one container, with a path like "7/42"
        /// (user 7, container 42). The GET is outside the try, so network errors propagate; only a
        /// parse failure becomes codigo 1.
        /// </summary>
        public InfoRetornoInstanciaVO getInstanciasPorUsuarioContainer(long containerId)
        {
            /*
             * efetua a chamada do método no arquivo InstanciaService, retorna todas as instâncias já finalizadas e em finalizadas
             * por um usuário em um determinado container (questionário/módulo)
             */
            String params_ = this.usuario.id + "/" + containerId;

            String resultado = ChamadaHttpGet(METODO_INSTANCIAS_USUARIO_CONTAINER, params_);

            InfoRetornoInstanciaVO retorno = new InfoRetornoInstanciaVO();

            try
            {
                retorno = deserializar<InfoRetornoInstanciaVO>(resultado, retorno);
            }
            catch (Exception e)
            {
                retorno.mensagem += ":" + e.Message;
                retorno.codigo = 1;
            }
            return retorno;
        }

        /// <summary>
        /// Null or blank credentials fail at once with codigo 1. A locally known user is accepted
        /// offline unless its data is stale; unknown or stale users are checked against the server.
        /// Once a server check is chosen, the local match is not used as a fallback.
        /// </summary>
        public InfoRetornoUsuarioVO autenticarUsuario(String usr, String senha, DBHelper db)
        {
            InfoRetornoUsuarioVO retorno = new InfoRetornoUsuarioVO();
            if (usr == null || senha == null || usr.Trim().Length < 1 || senha.Trim().Length < 1)
            {
                retorno.codigo = 1;
                retorno.mensagem = rasadmob.msg_erro_autenticacao_usuario_senha_invalido;
                return retorno;
            }
           

            bool consultaWebService = false;

            UsuarioVO usuarioLocal = DBHelper.getInstance().autenticaUsuario(usr, senha);

            
            
            if (usuarioLocal != null)
            {                
                ConfigVO config = getParametrosConfiguracao();

                DateTime now = DateTime.Now;
                // The cast truncates to whole hours: with frequency 12, 12.9 hours gives 12 (not
                // stale) and 13.1 gives 13 (stale). A frequency of 0 means known users are never
                // re-checked.
                int diferencaEmHoras = (int)(now - usuarioLocal.dhAtualizacao).TotalHours;
                

                if (config.frequenciaAtualizacao > 0 && diferencaEmHoras > config.frequenciaAtualizacao)
                {
                    consultaWebService = true;
                }
                
            }
            
            if (consultaWebService || usuarioLocal == null)
            {
                // The user name is upper-cased, and both parts are percent-escaped so a "/" in
                // either cannot split the path.
                String mensagemWebRequest = Uri.EscapeDataString(usr.ToUpper()) + "/" + Uri.EscapeDataString(senha);
                // Outside the try, so connection failures propagate instead of giving codigo 1.
                String resultado = ChamadaHttpGet(METODO_USUARIO_AUTENTICAR, mensagemWebRequest);
                try
                {
                    retorno = deserializar<InfoRetornoUsuarioVO>(resultado, retorno);
                    // Only a reply with codigo 0 and a positive user id is cached, stamped with
                    // the current time.
                    if (retorno.codigo == 0 && retorno.usuario != null && retorno.usuario.id > 0)
                    {                     
                        retorno.usuario.dhAtualizacao = DateTime.Now;
                        
                        db.insertUsuario(retorno.usuario);
                    }
                }
                catch (Exception e)
                {
                    retorno.mensagem += ":" + e.Message;
                    retorno.codigo = 1;
                }
            }
            else if(usuarioLocal != null)
            {
                retorno.codigo = 0;
                retorno.mensagem = "Usuário autenticado com sucesso";
                retorno.usuario = usuarioLocal;
            }

            return retorno;
        }

        /// <summary>
        /// The second argument only fixes T and is replaced by the result. If deserialization
        /// throws, the caller's variable still holds what it passed in, which lets the callers'
        /// catch blocks append to its mensagem.
        /// </summary>
        private T deserializar<T>(String texto, T tipo)
        {
            XmlSerializer serializador = new XmlSerializer(typeof(T));
            XmlReader reader = XmlReader.Create(new System.IO.StringReader(texto));
            tipo = (T)serializador.Deserialize(reader);
            return tipo;
        }

        /// <summary>
        /// Creates a new XmlSerializer for T on each call and returns all the text written to a
        /// StringWriter.
        /// </summary>
        private String serializar<T>(T tipo)
        {
            XmlSerializer serializador = new XmlSerializer(typeof(T));
            System.IO.StringWriter writer = new System.IO.StringWriter();
            serializador.Serialize(writer, tipo);
            return writer.ToString();
        }

        /// <summary>
        /// Joins the base URL, service path and arguments with no separator of its own and returns
        /// the whole response body. Nothing is caught here, so any failed request, including an
        /// error status, reaches the caller as an exception.
        /// </summary>
        private String ChamadaHttpGet(String chamada, String valores)
        {
            System.Net.HttpWebRequest webRequest = System.Net.WebRequest.Create(rasadmob.url_servidor_web_inquiry + chamada + valores) as System.Net.HttpWebRequest;

            webRequest.Method = "GET";
            System.Net.HttpWebResponse webResponse = webRequest.GetResponse() as System.Net.HttpWebResponse;
            System.IO.StreamReader streamReader = new System.IO.StreamReader(webResponse.GetResponseStream());
            String resultado = streamReader.ReadToEnd();
            streamReader.Close();
            return resultado;
        }

        /// <summary>
        /// Once the request is created, failures are not thrown. A status other than OK, or any
        /// exception while sending or reading, becomes an info_instancia document with codigo 1 and
        /// the reason in mensagem, which callers parse like a normal reply.
        /// </summary>
        private String ChamadaHttpPost(String chamada, String mensagem)
        {
            String resultado = null;
            mensagem = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + mensagem;
            // ContentLength must count bytes, not characters: "Não" is 3 characters but 4 UTF-8
            // bytes.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(mensagem);
            System.Net.HttpWebRequest webRequest = System.Net.WebRequest.Create(
                this.ReadResourceValue("url_servidor_web_inquiry") + chamada)
                as System.Net.HttpWebRequest;


            webRequest.Method = "POST";
            webRequest.ContentLength = bytes.Length;
            webRequest.ContentType = "text/xml; encoding='utf-8'";
            System.IO.Stream stream = null;
            try
            {
                stream = webRequest.GetRequestStream();
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
                System.Net.HttpWebResponse webResponse = (System.Net.HttpWebResponse)webRequest.GetResponse();
                if (webResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    System.IO.Stream resultStream = webResponse.GetResponseStream();
                    System.IO.StreamReader streamReader = new System.IO.StreamReader(resultStream);
                    resultado = streamReader.ReadToEnd();
                }
                else
                {
                    resultado = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                                    "<info_instancia mensagem=\"Não foi possível estabelecer conexão com o servidor: " +
                                    webResponse.StatusCode + "\" codigo=\"1\"></info_instancia>";
                }
                webResponse.Close();
            }
            catch (Exception e)
            {
                resultado = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                                    "<info_instancia mensagem=\"Não foi possível estabelecer conexão com o servidor: " + e.Message + "\" codigo=\"1\"></info_instancia>";
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }

            return resultado;
        }

        
        

    }
}
