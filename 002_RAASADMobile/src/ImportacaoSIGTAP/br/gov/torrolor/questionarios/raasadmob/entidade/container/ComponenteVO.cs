/*
 * Describes one questionnaire component that XmlSerializer reads and writes as a `componente`
 * element, with each public field as an attribute and an optional nested `dependeDe` component.
 * The creation time is written and read through the string property `xmlDhCriacao` in a fixed
 * invariant format. The private `tp` kind is not serialized, so after deserializing you must call
 * `setTipo()` to derive it from the `tipo` prefix before `getTipo()` returns a meaningful value.
 * Components sort ascending by `ordem`.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;

namespace ImportacaoSIGTAP.br.gov.torrolor.questionarios.raasadmob.entidade.container
{	
	[XmlRoot(ElementName = "componente")]
	public class ComponenteVO : IComparable<ComponenteVO>
	{
    	/// <summary>
    	/// XmlSerializer skips non-public fields, so this stays `COMPONENTE` after deserialization
    	/// until one of the `setTipo` overloads recomputes it from `tipo`.
    	/// </summary>
    	TipoComponente tp = TipoComponente.COMPONENTE;
		
		[XmlAttribute]
		public Nullable<long> id;
		
		[XmlAttribute]
		public string nome;
		
		[XmlAttribute]
		public bool obrigatorio;
		
		[XmlAttribute]
		public bool ativo = true;
		
		[XmlAttribute]
		public string descricao;
		
		[XmlAttribute]
		public Int32 ordem;
		
		[XmlElement]
		public ComponenteVO dependeDe; 
		
		[XmlIgnore]
		public DateTime dhCriacao
		{
			get;
			set;
		}
		
		/// <summary>
		/// Setter uses ParseExact, so text that does not match "yyyy-MM-dd HH:mm:ss" exactly throws
		/// FormatException during deserialization. A value without the seconds part is one example.
		/// </summary>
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
		
		[XmlAttribute]
		public string tipo;
		
		[XmlAttribute]
		public int tamanhoMaximo;
		
		[XmlAttribute]
		public int tamanhoMinimo;
		
		[XmlAttribute]
		public string mascara;
		
		[XmlAttribute]
		public string mascaraDesc;
		
		[XmlAttribute]
		public bool numerico;
		
		
		/// <summary>
		/// Compares only `ordem`, so `List.Sort` puts lower `ordem` first and leaves equal values
		/// in no guaranteed order. A null `other` throws NullReferenceException.
		/// </summary>
		int IComparable<ComponenteVO>.CompareTo(ComponenteVO other)
		{
			return this.ordem.CompareTo(other.ordem);
		}
		
		
		/// <summary>
		/// Uses case-sensitive prefix matching in this order. For example, "RadioSimNao" maps to
		/// RADIO, and "radio" or any unmatched text falls back to COMPONENTE. A null `tipo` throws.
		/// </summary>
		public void setTipo(string tipo)
		{
			this.tipo=tipo;
			if (tipo.StartsWith("AreaTexto"))
				tp = TipoComponente.AREA_TEXTO;
			else if(tipo.StartsWith("Radio"))
				tp = TipoComponente.RADIO;
			else if(tipo.StartsWith("CampoTexto"))
				tp = TipoComponente.CAMPO_TEXTO;
			else if(tipo.StartsWith("Check"))
				tp = TipoComponente.CHECK;
			else if(tipo.StartsWith("Combo"))
				tp = TipoComponente.COMBO;
			else
				tp = TipoComponente.COMPONENTE;
		}
		
		/// <summary>
		/// Same mapping as the overload above, but it reads the `tipo` already filled by
		/// deserialization. It throws if that attribute was absent and `tipo` is null.
		/// </summary>
		public void setTipo()
		{			
			if (tipo.StartsWith("AreaTexto"))
				tp = TipoComponente.AREA_TEXTO;
			else if(tipo.StartsWith("Radio"))
				tp = TipoComponente.RADIO;
			else if(tipo.StartsWith("CampoTexto"))
				tp = TipoComponente.CAMPO_TEXTO;
			else if(tipo.StartsWith("Check"))
				tp = TipoComponente.CHECK;
			else if(tipo.StartsWith("Combo"))
				tp = TipoComponente.COMBO;
			else
				tp = TipoComponente.COMPONENTE;
		}
		
		public TipoComponente getTipo()
		{
			return this.tp;
		}
		
		/// <summary>
		/// Returns `nome` as is, which may be null when the attribute was missing.
		/// </summary>
		public override String ToString()
		{
			return nome;
		}
	}
}
