/*
 * Maps the info_usuario XML reply: a message and a code as attributes, plus a nested usuario
 * element that may be absent or null.
 */
using System;
using System.Xml.Serialization;

namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.usuario
{
    [XmlRootAttribute(ElementName = "info_usuario")]
    public class InfoRetornoUsuarioVO
    {
        [XmlAttribute()]
        public String mensagem;

        [XmlAttribute()]
        public int codigo;

        [XmlElement(ElementName = "usuario", IsNullable = true)]
        public UsuarioVO  usuario;

    }
}
