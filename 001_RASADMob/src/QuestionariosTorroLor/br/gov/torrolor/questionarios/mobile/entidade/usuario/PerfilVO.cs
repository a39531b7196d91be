/*
 * XML-mapped profile: id and nome are attributes of a perfil element, descricao is a nullable
 * child element, and the containers sit in a containeres array of container items; the list starts
 * empty rather than null.
 */
using System.Collections.Generic;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using System.Xml.Serialization;

namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.usuario
{
    [XmlRoot(ElementName = "perfil")]
    public class PerfilVO
    {
        [XmlAttribute]
        public long id;

        [XmlAttribute]
        public string nome;

        [XmlElement(IsNullable = true)]
        public string descricao;

        [XmlArray(ElementName = "containeres", IsNullable = true)]
        [XmlArrayItem(typeof(ContainerVO), ElementName = "container", IsNullable = true)]
        public List<ContainerVO> containeres = new List<ContainerVO>();
    }
}
