/*
 * Holds one stored answer and maps it to and from a "valor" XML element through XmlSerializer. The
 * two DateTime fields are not serialized directly; each travels as a text attribute through a
 * paired string property. The row number orders values only when the comparison mode is set to
 * LINHA.
 */
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using System;
using System.Xml.Serialization;
using System.Globalization;

namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia
{
    [XmlRoot(ElementName = "valor")]
    public class ValorVO : IComparable<ValorVO>
    {
        
		/// <summary>
		/// Not serialized, so it must be set on every instance before sorting; otherwise CompareTo
		/// returns 0 for every pair.
		/// </summary>
		[XmlIgnore] 
        public TipoComparacao tipoComparacao;
        [XmlIgnore]
        public long? id;
        [XmlAttribute(AttributeName="id")]
        public long xmlId {
            get { return id ?? 0; }
            set { id = value; }
        }
        public bool ShouldSerializexmlId() { return id != null; }
        [XmlElement(IsNullable = true)]
        public string valor;
        [XmlElement(IsNullable = true)]
        public ComponenteVO componente;
        [XmlElement(IsNullable = true)]
        public ContainerVO container;
        [XmlElement(IsNullable = true)] 
        public ContainerVO containerRepetivel;
        [XmlIgnore]
        public string chaveMapValores;
        [XmlIgnore]
        public DateTime dhCriacao { get; set; }
        [XmlAttribute(AttributeName="dhCriacao")]
        public string xmlDhCriacao {
            get { 
                // Invariant culture with a fixed 24-hour pattern keeps the text the same on any
                // device locale.
                return dhCriacao.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            set {
                // ParseExact throws FormatException when the attribute lacks any part of the
                // pattern, such as the seconds.
                dhCriacao = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }
        [XmlIgnore] 
        public DateTime dhAlteracao { get; set; }
        [XmlAttribute(AttributeName="dhAlteracao")]
        public string xmlDhAlteracao {
            get { 
                return dhAlteracao.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            set {
                dhAlteracao = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }
        [XmlAttribute] 
        public int linha = -1;

        
        int IComparable<ValorVO>.CompareTo(ValorVO another)
        {
            int ret = 0;
            // Any mode other than LINHA leaves ret at 0, so the values are treated as equal.
            switch (tipoComparacao)
            {
                case TipoComparacao.LINHA:
                    if (linha < another.linha)
                        ret = -1;
                    else if (linha == another.linha)
                        ret = 0;
                    else if (linha > another.linha)
                        ret = 1;
                    break;
                default:
                    break;
            }
            return ret;
        }
    }
}
