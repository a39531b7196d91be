/*
 * Maps a user to XML: id, login and senha as attributes, nome as an element, and profile and
 * record lists as nullable arrays. Fields marked XmlIgnore, such as cns, cbo, logado and
 * dhAtualizacao, are neither written nor read by the serializer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia;

namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.usuario
{
    [XmlRoot(ElementName = "usuario")]
    public class UsuarioVO
    {
        public static String SUBTIPO_CNS_PROFISSIONAL = "cns_profissional";
        [XmlAttribute]
        public long id;
        [XmlAttribute]
        public String login;
        [XmlAttribute]
        public String senha;
        [XmlElement]
        public String nome;
        [XmlIgnore]
        public String cns;
        [XmlIgnore]
        public String dataNascimento;
        [XmlIgnore]
        public String cbo;
        [XmlIgnore]
        public bool logado = false;
        [XmlIgnore]
        public DateTime dhAtualizacao;
        [XmlIgnore]
        public bool ultimoLogado;
        
        
        [XmlArray(ElementName = "perfis", IsNullable = true), XmlArrayItem(typeof(PerfilVO), ElementName = "perfil", IsNullable = true)]
        public List<PerfilVO> perfis = new List<PerfilVO>();

        /// <summary>
        /// Both lists start empty rather than null.
        /// </summary>
        [XmlArray(ElementName = "instancias", IsNullable = true), XmlArrayItem(typeof(InstanciaVO), ElementName = "instancia", IsNullable = true)]
        public List<InstanciaVO> instancias = new List<InstanciaVO>();
        public UsuarioVO() { }
        /// <summary>
        /// Builds a user from a login, a password and the given logged-in flag; all other fields
        /// keep their defaults.
        /// </summary>
        public UsuarioVO(String usuario, String senha, bool logado)
        {
            this.login = usuario;
            this.senha = senha;
            this.logado = logado;
        }


    }
}
