/*
 * Describes a questionnaire container that XmlSerializer reads and writes as a recursive tree,
 * with lists of child components and nested child containers. The integer `tipo` is only turned
 * into `tipoContainer` when `setTipo()` is called, and `repetivel` overrides it. Fields marked
 * XmlIgnore, such as `pagina`, `pendencias` and `estrutura`, are runtime state that is never
 * written to or read from the XML. Containers sort ascending by `ordem`.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Globalization;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;
using System.Diagnostics.CodeAnalysis;

namespace ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.container
{
	[XmlRoot(ElementName = "container")]
	public class ContainerVO : IComparable<ContainerVO>
	{
        [XmlIgnore]
        public static int OBRIGATORIO = 1;
        [XmlIgnore]
        public static int NAO_OBRIGATORIO = 0;
        [XmlIgnore]
		public TipoContainer tipoContainer;
		/// <summary>
		/// Runtime-only state that starts at page 1 with pendencias set to true. It is not restored
		/// from XML, so every deserialized container starts this way.
		/// </summary>
		[XmlIgnore]
		public int pagina = 1;
		[XmlIgnore]
		public bool paginasPercorridas;
		[XmlIgnore]
		public bool pendencias = true;
		[XmlIgnore]
		public bool statusCriacao;
		[XmlAttribute]
		public long id;
		[XmlAttribute]
		public int ordem;				
		[XmlAttribute]
		public string titulo;
		[XmlAttribute]
		public bool obrigatorio;
		[XmlAttribute]
		public int tipo;
		[XmlElement(ElementName = "descricao", IsNullable = true)]
		public string descricao;
		[XmlAttribute]
		public bool ativo;
		
		[XmlIgnore]
		public DateTime dhCriacao
		{
			get;
			set;
		}
		
		[XmlAttribute (AttributeName =  "dhCriacao")]
		public string xmlDhCriacao
		{
			get
			{
				return dhCriacao.ToString("yyyy-MM-dd HH:mm:ss",CultureInfo.InvariantCulture);			
			}
			
			set
			{
				dhCriacao = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			}
		}
		
		/// <summary>
		/// Initialized to an empty list, so code working on a freshly constructed container can
		/// iterate without a null check.
		/// </summary>
		[XmlArray(ElementName = "componentes", IsNullable = true)]
		[XmlArrayItem (typeof(ComponenteVO), ElementName="componente", IsNullable = true)]
		public List<ComponenteVO> componentes = new List<ComponenteVO>();
		
		[XmlArray(ElementName = "containeres", IsNullable = true)]
		[XmlArrayItem (typeof(ContainerVO), ElementName="container", IsNullable=true)]
		public List<ContainerVO> containeres = new List<ContainerVO>();
		
		[XmlAttribute]
		public bool repetivel;

        [XmlIgnore]
        public string estrutura;
		
		/// <summary>
		/// Orders only by `ordem`. Ties have no defined relative order, and a null `other` throws.
		/// </summary>
		int IComparable<ContainerVO>.CompareTo(ContainerVO other)
		{
			return this.ordem.CompareTo(other.ordem);
		}

		/// <summary>
		/// When `repetivel` is true, `tipo` is overwritten with 5 before the switch. For example, a
		/// repeatable container with `tipo` 2 ends up REPETIVEL, and `tipo` then reads 5. A value
		/// outside 1–5 leaves `tipoContainer` at its previous value, which is the enum default on a
		/// new object.
		/// </summary>
		public void setTipo()
		{			
			if (repetivel)
			{
				tipo = 5;
			}
			switch (tipo)
			{			
				case 1: tipoContainer = TipoContainer.DEFAULT;
					break;
				case 2: tipoContainer = TipoContainer.COMBO_BOX;
					break;
				case 3: tipoContainer = TipoContainer.RADIO_GROUP;
					break;
				case 4: tipoContainer = TipoContainer.CHECK_GROUP;
					break;
				case 5: tipoContainer = TipoContainer.REPETIVEL;
					break;
			}
		}

		public TipoContainer getTipo()
		{
			return this.tipoContainer;
		}
		
		/// <summary>
		/// Returns `titulo` as is, which may be null.
		/// </summary>
		public override String ToString()
		{
			return titulo;
		}
	}
}
