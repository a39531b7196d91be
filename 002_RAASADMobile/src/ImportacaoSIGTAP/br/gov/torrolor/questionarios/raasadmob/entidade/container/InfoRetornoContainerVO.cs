/*
 * Carries an XML result with a message, numeric code, and one or many containers, read and written
 * by XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.container
{
    [XmlRoot(ElementName = "info_container")]
    public class InfoRetornoContainerVO
    {
        [XmlAttribute]
        public String mensagem;

        [XmlAttribute]
        public int codigo;

        /// <summary>
        /// A null container is written as an xsi:nil element, not omitted.
        /// </summary>
        [XmlElement(ElementName = "container", IsNullable = true)]
        public ContainerVO container;

        [XmlArrayItem(typeof(ContainerVO), ElementName = "container", IsNullable = true)]
        [XmlArray(ElementName = "containeres", IsNullable = true)]
        public List<ContainerVO> containeres = new List<ContainerVO>();

        /// <summary>
        /// XmlSerializer requires this public parameterless constructor.
        /// </summary>
        public InfoRetornoContainerVO()
        {

        }
    }
}
