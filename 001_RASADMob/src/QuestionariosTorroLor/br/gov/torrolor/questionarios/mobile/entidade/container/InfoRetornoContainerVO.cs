/*
 * Reads a server reply from an "info_container" element: a message and code as attributes, plus
 * one container or a "containeres" list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container
{
    [XmlRoot(ElementName="info_container")]
    public class InfoRetornoContainerVO
    {
        [XmlAttributeAttribute()]
        public string mensagem;
        [XmlAttributeAttribute()]
        public int codigo;
        [XmlElement(ElementName="container", IsNullable=true)]
        public ContainerVO container;
        [XmlArray(ElementName="containeres", IsNullable=true)]
        [XmlArrayItem(typeof(ContainerVO), ElementName="container", IsNullable=true)]
        public List<ContainerVO> containeres = new List<ContainerVO>();
    }
}
