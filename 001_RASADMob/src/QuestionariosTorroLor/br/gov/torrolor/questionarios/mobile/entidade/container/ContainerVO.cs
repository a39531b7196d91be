/*
 * Maps one questionnaire container to and from XML: a section with a title, order, type flags and
 * nested lists of components and child containers, so a whole form tree loads from a single
 * element. Fields marked XmlIgnore hold runtime state, such as page tracking and the resolved
 * container kind, and are never written to or read from XML. The raw integer tipo read from XML
 * has to be turned into tipoContainer by setTipo before getTipo returns anything meaningful.
 * Containers sort by ordem, and the creation time goes through a string property in a fixed
 * invariant format.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Globalization;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.container;

namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container
{
    [XmlRootAttribute(ElementName = "container")]
    public class ContainerVO : IComparable<ContainerVO>
    {
       /// <summary>
       /// Shared by every container and read by TFCnsSubscriber.inicializa to prefill fields, so it
       /// must be assigned before those fields are initialised.
       /// </summary>
       [XmlIgnore()]
        public static InfoAparelhoVO constantes;

       [XmlIgnore()]
        public TipoContainer tipoContainer;

       [XmlIgnore()]
       public bool paginasPercorridas = false;

       [XmlAttribute()]
       public bool hidden;

       [XmlIgnore()]
       public bool statusCriacao = false;

       [XmlAttribute()]
       public long id;

       [XmlAttribute()]
       public int ordem;

       [XmlAttribute()]
        public String titulo;

       [XmlAttribute()]
        public bool obrigatorio;

        [XmlAttribute()]
        public int tipo;

        [XmlAttribute()]
        public String subtipo;

        [XmlElement(ElementName = "descricao", IsNullable = true)]
        public String descricao;

        [XmlAttribute()]
        public bool ativo;

        [XmlAttribute()]
        public bool repetivel;

        [XmlIgnore()]
        public String estrutura;

        [XmlIgnore()]
        public static int OBRIGATORIO = 1;

        [XmlIgnore()]
        public static int NAO_OBRIGATORIO = 0;

        /// <summary>
        /// Both lists start empty, so code walking the tree can iterate without null checks unless
        /// deserialization sets a list to null.
        /// </summary>
        [XmlArrayItemAttribute(typeof(ComponenteVO), ElementName = "componente", IsNullable = true)]
        [XmlArrayAttribute(ElementName = "componentes", IsNullable = true)]
        public List<ComponenteVO> componentes = new List<ComponenteVO>();

        [XmlArrayItemAttribute(typeof(ContainerVO), ElementName = "container", IsNullable = true)]
        [XmlArrayAttribute(ElementName = "containeres", IsNullable = true)]
        public List<ContainerVO> containeres = new List<ContainerVO>();

       [XmlIgnore()]
       public int pagina = 1;

       [XmlIgnore()]
       public Boolean pendencias = true;

        /// <summary>
        /// Orders containers by ordem only, so List.Sort puts a container with ordem 2 before one
        /// with ordem 5; equal ordem values give no defined relative order, and a null other
        /// throws.
        /// </summary>
        int IComparable<ContainerVO>.CompareTo(ContainerVO other)
        {
            return this.ordem.CompareTo(other.ordem);
        }

        /// <summary>
        /// When repetivel is set, it overrides whatever tipo came from XML. A tipo that matches no
        /// case leaves tipoContainer at its previous value.
        /// </summary>
        public void setTipo()
        {
            if (repetivel)
            {
                tipo = (int)TipoContainer.REPETIVEL;
            }
            switch (tipo)
            {
                case (int)TipoContainer.DEFAULT:
                    tipoContainer = TipoContainer.DEFAULT;
                    break;
                case (int)TipoContainer.COMBO_BOX:
                    tipoContainer = TipoContainer.COMBO_BOX;
                    break;
                case (int)TipoContainer.RADIO_GROUP:
                    tipoContainer = TipoContainer.RADIO_GROUP;
                    break;
                case (int)TipoContainer.CHECK_GROUP:
                    tipoContainer = TipoContainer.CHECK_GROUP;
                    break;
                case (int)TipoContainer.REPETIVEL:
                    tipoContainer = TipoContainer.REPETIVEL;
                    break;
            }
        }

        /// <summary>
        /// Returns the value cached by setTipo and does not recompute it from tipo.
        /// </summary>
        public TipoContainer getTipo()
        {
            return tipoContainer;
        }

        [XmlIgnore()]
        public DateTime dhCriacao { get; set; }

        /// <summary>
        /// Serializes dhCriacao as the "dhCriacao" attribute with second precision, so fractional
        /// seconds are dropped on a round trip. Reading a value in any other layout throws
        /// FormatException.
        /// </summary>
        [XmlAttribute(AttributeName = "dhCriacao")]
        public String xmlDhCriacao
        {
            get
            {
                return this.dhCriacao.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }

            set
            {
                this.dhCriacao = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Lets list and combo controls display the container's title, which is null if no title
        /// was set.
        /// </summary>
        public override string ToString()
        {
            return titulo;
        }
    }
}
