/*
 * Carries one answer value for XML serialization: a text value, an optional component, container
 * or repeatable container, creation and change times, and a row number for user-added rows. The
 * DateTime fields are hidden from the serializer and exposed through string properties in one
 * fixed invariant-culture format, so the XML does not depend on the machine's locale. Sorting
 * through CompareTo depends on tipoComparacao, which is not serialized and must be set on each
 * instance before sorting.
 */
using System;
using System.Xml.Serialization;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia;
using ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.container;
using ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.instancia;

namespace ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.instancia
{
    [XmlRoot(ElementName = "valor")]
    public class ValorVO : IComparable<ValorVO>
    {
        [XmlIgnore]
        public TipoComparacao tipoComparacao;

        [XmlAttribute]
        public long? id;

        [XmlElement(IsNullable = true)]
        public String valor;

        [XmlElement(IsNullable = true)]
        public ComponenteVO componente;

        [XmlElement(IsNullable = true)]
        public ContainerVO container;

        [XmlElement(IsNullable = true)]
        public ContainerVO containerRepetivel;

        [XmlIgnore]
        public DateTime dhCriacao { get; set; }

        [XmlAttribute(AttributeName = "dhCriacao")]
        public String xmlDhCriacao
        {
            get
            {
                return this.dhCriacao.ToString("yyyy-MM-dd HH:mm:ss",
                        System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // ParseExact throws FormatException on any string not exactly in this pattern,
                // such as one without seconds, so a malformed attribute fails the whole
                // deserialization.
                this.dhCriacao = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss",
                        System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        [XmlIgnore]
        public DateTime dhAlteracao { get; set; }

        [XmlAttribute(AttributeName = "dhAlteracao")]
        public String xmlDhAlteracao
        {
            get
            {
                return this.dhAlteracao.ToString("yyyy-MM-dd HH:mm:ss",
                        System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.dhAlteracao = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss",
                        System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Se o valorVo for criado com relacao a uma tabela com linhas dinamicas ( linhas adicionadas pelo usuario ),
        /// o atributo "linha" ira armazenar o numero da linha incluida pelo usuario( atraves do botao +)
        /// </summary>
        [XmlAttribute]
        public int linha = -1;

        [XmlIgnore]
        public String chaveMapValores;

        /// <summary>
        /// Only LINHA compares anything; any other tipoComparacao leaves ret at 0, so every pair
        /// counts as equal. With LINHA, rows 2 and 5 give -1, and the default -1 sorts before any
        /// user-added row.
        /// </summary>
        int IComparable<ValorVO>.CompareTo(ValorVO another)
        {
            int ret = 0;
            switch (this.tipoComparacao)
            {
                case TipoComparacao.LINHA:
                    if(this.linha < another.linha)
                    {
                        ret = -1;
                    }
                    else if( this.linha == another.linha)
                    {
                        ret = 0;
                    }
                    else if( this.linha > another.linha)
                    {
                        ret = 1;
                    }
                    break;
            }
             return ret;
        }
    }
}
