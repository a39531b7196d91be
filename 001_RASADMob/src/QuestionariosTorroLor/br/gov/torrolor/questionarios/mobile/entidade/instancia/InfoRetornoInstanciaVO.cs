/*
 * XmlSerializer mapping of an info_instancia element: mensagem and codigo as attributes, an
 * optional single instancia, and an instancias wrapper of instancia items. The list starts empty
 * rather than null.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia
{
    [XmlRoot(ElementName = "info_instancia")]
    public class InfoRetornoInstanciaVO
    {
        [XmlAttribute]
        public string mensagem;
        [XmlAttribute]
        public int codigo;

        [XmlElement(ElementName = "instancia", IsNullable = true)]
        public InstanciaVO instancia;

        [XmlArray(ElementName = "instancias", IsNullable = true)]
        [XmlArrayItem(typeof(InstanciaVO), ElementName = "instancia")]
        public List<InstanciaVO> instancias = new List<InstanciaVO>();
    }
}
