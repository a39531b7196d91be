/*
 * Describes one form component for XML serialization, with most fields as attributes and dependeDe
 * as a nested element of the same type. Two values pass through proxies: id is written as the id
 * attribute only when set, and dhCriacao is read and written in a fixed yyyy-MM-dd HH:mm:ss form.
 * The kind is kept twice, as the raw tipo text and as a private TipoComponente that XmlSerializer
 * does not fill, so after deserialization setTipo() must be called to derive it. Sorting uses one
 * static criterion shared by all instances, chosen with ordenaPorNome or ordenaPorOrdem before a
 * sort.
 */
using System;
using System.Xml.Serialization;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;
using System.Globalization;

namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container
{
    public enum TipoComponente
    {
        AREA_TEXTO, CHECK, COMBO, RADIO, CAMPO_TEXTO, COMPONENTE, DATE
    };

    [XmlRootAttribute(ElementName = "componente")]
    public class ComponenteVO : IComparable<ComponenteVO>
    {
        public const int ORDEM = 1;
        public const int NOME = 2;
        /// <summary>
        /// Static, so switching the criterion affects every later sort of any component list; it
        /// starts as ORDEM.
        /// </summary>
        private static int ordenacao = ORDEM;

        [XmlIgnore]
        public long? id;

        [XmlAttribute(AttributeName = "id")]
        public long xmlId
        {
            get { return id ?? 0; }
            // Any id attribute present in the XML makes id non-null, so it is written back on the
            // next serialization.
            set { id = value; }
        }

        /// <summary>
        /// XmlSerializer calls ShouldSerialize plus the member name before writing xmlId, so a null
        /// id produces no attribute rather than 0.
        /// </summary>
        public bool ShouldSerializexmlId()
        {
            return id != null;
        }

        [XmlAttribute]
        public string nome;

        [XmlAttribute]
        public bool ativo = true;

        [XmlAttribute]
        public bool obrigatorio;

        [XmlAttribute]
        public bool exibeListagem;

        [XmlAttribute]
        public bool hidden;

        [XmlAttribute]
        public string descricao;

        [XmlAttribute]
        public int ordem;

        [XmlElement]
        public ComponenteVO dependeDe;

        [XmlAttribute]
        public string tipo;

        [XmlAttribute]
        public string subtipo;

        [XmlAttribute]
        public int tamanhoMaximo;

        [XmlAttribute]
        public int tamanhoMinimo;

        [XmlAttribute]
        public string mascara;

        [XmlAttribute]
        public string mascaraDesc;

        [XmlIgnore]
        public DateTime dhCriacao
        {
            get;
            set;
        }

        [XmlAttribute]
        public bool numerico;

        private TipoComponente tp = TipoComponente.COMPONENTE;        

        /// <summary>
        /// Implemented explicitly, so it is reached through IComparable&lt;ComponenteVO&gt;, for
        /// example by List.Sort with no comparer; under NOME a null nome on this side throws.
        /// </summary>
        int IComparable<ComponenteVO>.CompareTo(ComponenteVO other)
        {
            int result = 0;
            switch (ordenacao)
            {
                case ORDEM:
                    result = this.ordem.CompareTo(other.ordem);
                    break;
                case NOME:
                    result = this.nome.CompareTo(other.nome);
                    break;
            }
            return result;
        }

        public static void ordenaPorNome()
        {
            ordenacao = NOME;
        }

        public static void ordenaPorOrdem()
        {
            ordenacao = ORDEM;
        }

        public TipoComponente getTipo()
        {
            return tp;
        }

        [XmlAttribute(AttributeName = "dhCriacao")]
        public string xmlDhCriacao
        {
            get
            {
                return this.dhCriacao.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            set
            {
                // Text not exactly in that pattern throws FormatException during deserialization.
                this.dhCriacao = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Prefixes are tested in order and case-sensitively; CampoData does not start with
        /// CampoTexto, so it reaches the DATE branch, an unknown or empty tipo gives COMPONENTE,
        /// and a null tipo throws.
        /// </summary>
        public void setTipo(String tipo)
        {
            this.tipo = tipo;
            if (tipo.StartsWith("AreaTexto"))
            {
                tp = TipoComponente.AREA_TEXTO;
            }
            else if (tipo.StartsWith("Radio"))
            {
                tp = TipoComponente.RADIO;
            }
            else if (tipo.StartsWith("CampoTexto"))
            {
                tp = TipoComponente.CAMPO_TEXTO;
            }
            else if (tipo.StartsWith("Check"))
            {
                tp = TipoComponente.CHECK;
            }
            else if (tipo.StartsWith("Combo"))
            {
                tp = TipoComponente.COMBO;
            }
            else if (tipo.StartsWith("CampoData"))
            {
                tp = TipoComponente.DATE;
            }
            else
            {
                tp = TipoComponente.COMPONENTE;
            }
        }

        /// <summary>
        /// Same mapping, applied to the tipo field already set, as after deserialization.
        /// </summary>
        public void setTipo()
        {
            if (tipo.StartsWith("AreaTexto"))
            {
                tp = TipoComponente.AREA_TEXTO;
            }
            else if (tipo.StartsWith("Radio"))
            {
                tp = TipoComponente.RADIO;
            }
            else if (tipo.StartsWith("CampoTexto"))
            {
                tp = TipoComponente.CAMPO_TEXTO;
            }
            else if (tipo.StartsWith("Check"))
            {
                tp = TipoComponente.CHECK;
            }
            else if (tipo.StartsWith("Combo"))
            {
                tp = TipoComponente.COMBO;
            }
            else if (tipo.StartsWith("CampoData"))
            {
                tp = TipoComponente.DATE;
            }
            else
            {
                tp = TipoComponente.COMPONENTE;
            }
        }

        /// <summary>
        /// Returns nome as is, which may be null.
        /// </summary>
        public override string ToString()
        {
            return nome;
        }
    }

}
