/*
 * Holds a user lookup reply read from an info_usuario XML element: mensagem and codigo come from
 * attributes, and usuario from a nested element that may be nil.
 */
using System;
using System.Xml.Serialization;


namespace ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.usuario {
    [XmlRoot("info_usuario")]
    public class InfoRetornoUsuarioVO {
       
        [XmlAttribute]
        public String mensagem;

        [XmlAttribute]
        public int codigo;

        [XmlElement(ElementName="usuario", IsNullable=true)]
        public UsuarioVO usuario;
        
        public InfoRetornoUsuarioVO() {
        }

    }
}
