/*
 * Holds one filled-in questionnaire record and maps it to and from XML, writing its dates as
 * invariant text attributes. Records sort through IComparable with a static sort key, so changing
 * SORT_TYPE changes the order of every list sorted afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.usuario;

namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia
{
    [XmlRoot(ElementName = "instancia")]
    public class InstanciaVO: IComparable<InstanciaVO>
    {
        /// <summary>
        /// Codes compared against the status byte, which starts at 1, pending.
        /// </summary>
        [XmlIgnore]
        public static readonly int STATUS_PENDENTE = 1;
        [XmlIgnore]
        public static readonly int STATUS_FINALIZADO = 2;
        /// <summary>
        /// Shared by all records and read by CompareTo on every comparison.
        /// </summary>
        [XmlIgnore]
        public static SORT_TYPES SORT_TYPE = SORT_TYPES.DATA_ARMAZENAMENTO;
        /// <summary>
        /// Display labels for the four sort options handled in CompareTo.
        /// </summary>
        [XmlIgnore]
        public static String[] ITEMS = {"Data armazenamento", "Localização", "Status","Enviado"};
        
        [XmlIgnore]
        public MODO mode;
        
        [XmlAttribute]
        public long id;    
        
        /// <summary>
        /// Only id is serialized; id_server and id_local stay out of the XML.
        /// </summary>
        [XmlIgnore]
        public long id_server;
        [XmlIgnore]
        public long id_local;
        [XmlAttribute]
        public bool ativo;
        [XmlAttribute]
        public long latitude;
        [XmlAttribute]
        public long longitude;

        [XmlElement(IsNullable = true)]
        public string descricao;
        [XmlElement(IsNullable = true)]
        public string identificacao;
        [XmlElement(IsNullable = true)]
        public ContainerVO container;
        [XmlElement()]
        public UsuarioVO usuario;
        [XmlIgnore]
        public bool enviado;
        #region IComparable<InstanciaVO> Members

        /// <summary>
        /// Returns the order for the current static SORT_TYPE; any value not handled falls back to
        /// creation time.
        /// </summary>
        int IComparable<InstanciaVO>.CompareTo(InstanciaVO another)
        {
            int result = 0;
            switch (InstanciaVO.SORT_TYPE)
            {
                //Data de Armazenamento
                case SORT_TYPES.DATA_ARMAZENAMENTO:
                    result = this.dhCriacao.CompareTo(another.dhCriacao); 
                    break;
                //latitude e longitude
                case SORT_TYPES.LOCALIZACAO:
                    // Compares the sum of latitude and longitude: 10+20 against 5+30 gives 30 <
                    // 35, so -1; when this sum is larger the result is 1, and equal sums give 0.
                    if ((this.latitude + this.longitude) < (another.latitude + another.longitude)) result = -1;
                    else if ((this.latitude + this.longitude) > (another.latitude + another.longitude)) result = 1; 
                    break;
                //status: pendente - finalizado
                case SORT_TYPES.STATUS:
                    // A pending record sorts before one of another status; otherwise equal
                    // statuses give 0 and anything else gives 1.
                    if (this.status == STATUS_PENDENTE && another.status != STATUS_PENDENTE) result = -1; else
                    if (this.status == another.status) result = 0; else
                    result = 1; 
                    break;
                case SORT_TYPES.ENVIADO:
                    // Sent records come first: this sent with the other unsent gives -1, both
                    // sent or both unsent give 0, and this unsent with the other sent gives 1.
                    if (this.enviado && !another.enviado) result = -1; else
                    if (this.enviado == another.enviado) result = 0; else
                    if (!this.enviado) result = 1;
                    break;
                default:
                    result = this.dhCriacao.CompareTo(another.dhCriacao); 
                    break;
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Kept out of XML; xmlDhCriacao carries it as text.
        /// </summary>
        [XmlIgnore]
        public DateTime dhCriacao {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "dhCriacao")]
        public String xmlDhCriacao
        {
            get
            {
                return this.dhCriacao.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            set
            {
                // ParseExact accepts only the pattern the getter writes and throws FormatException
                // on other text, such as a value with no time part.
                this.dhCriacao = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }
        [XmlIgnore]
        public DateTime dhAlteracao
        {
            get;
            set;
        }

        /// <summary>
        /// Same text mapping as xmlDhCriacao, applied to the change time.
        /// </summary>
        [XmlAttribute(AttributeName = "dhAlteracao")]
        public String xmlDhAlteracao
        {
            get
            {
               return this.dhAlteracao.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            set
            {
                this.dhAlteracao = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }
        [XmlAttribute]
        public byte status = 1;

        /// <summary>
        /// Starts as an empty list, so a new record has no values rather than null.
        /// </summary>
        [XmlArray(ElementName="valores", IsNullable = true),XmlArrayItem(typeof(ValorVO),ElementName="valor")]
        public List<ValorVO> valores = new List<ValorVO>();

        public InstanciaVO() { }
    }
}
