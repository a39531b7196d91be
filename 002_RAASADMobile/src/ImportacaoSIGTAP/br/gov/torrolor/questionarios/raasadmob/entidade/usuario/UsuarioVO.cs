/*
 * Holds a user for XML serialization: id, login and password become attributes of a usuario
 * element, the name is a child element, and profiles and instances are wrapped in perfis and
 * instancias lists. The logado flag and the dhAtualizacao time are skipped by the serializer, so
 * they exist only in memory.
 */
using System;
using System.Collections.Generic;
using ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.instancia;
using System.Xml.Serialization;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.usuario;

namespace ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.usuario
{
    [XmlRoot(ElementName="usuario")]
    public class UsuarioVO
    {
        [XmlAttribute]
        public long id;
        [XmlAttribute]
        public String login;
        [XmlAttribute]
        public String senha;
        [XmlElement]
        public String nome;
        [XmlArrayItem(ElementName = "perfil", Type = typeof(PerfilVO), IsNullable = true)]
        [XmlArray(ElementName = "perfis", IsNullable = true)]
        public List<PerfilVO> perfis = new List<PerfilVO>();
        [XmlIgnore]
        public Boolean logado;
        [XmlArray(ElementName = "instancias", IsNullable = true)]
        [XmlArrayItem(ElementName = "instancia", Type = typeof(InstanciaVO), IsNullable = true)]
        public List<InstanciaVO> instancias = new List<InstanciaVO>();
        [XmlIgnore]
        public DateTime dhAtualizacao;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to build instances when reading.
        /// </summary>
        public UsuarioVO()
        { }

        /// <summary>
        /// Sets only login, password and logged-in flag; both lists stay empty from their
        /// initializers, never null.
        /// </summary>
        public UsuarioVO(String usuario, String senha, Boolean logado)
        {
            this.login = usuario;
            this.senha = senha;
            this.logado = logado;
        }
    }
}
