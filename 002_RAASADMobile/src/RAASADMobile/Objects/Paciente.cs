/*
 * Holds one patient record as mostly text fields plus change, admission and conclusion timestamps.
 * An ordered list of procedure records is attached through addProcedimento and read back by
 * position through getProcedimentoAt. Procedimento is a flat record of one performed action, with
 * its executor, classification and coordinates.
 */
using System;
using System.Collections.Generic;

namespace RAASADMobile.Objects
{
    public class Paciente
    {
        public String cns { get; set; }
        public String nome { get; set; }
        public String data_nascimento { get; set; }
        public String nacionalidade { get; set; }
        public String raca { get; set; }
        public String etnia { get; set; }
        public String nome_mae { get; set; }
        public String nome_responsavel { get; set; }
        public String municipio { get; set; }
        public String uf { get; set; }
        public String codIBGE { get; set; }
        public String cep { get; set; }
        public String endereco { get; set; }
        public String complemento { get; set; }
        public String numero { get; set; }
        public String tel_celular { get; set; }
        public String tel_contato { get; set; }
        public String sexo { get; set; }
        public string prontuario { get; set; }
        public string cnes { get; set; }
        public string coEquipe { get; set; }
        public string nomeEstabelecimento { get; set; }
        public string competenciaExportacao { get; set; }
        /// <summary>
        /// Unset DateTime properties hold DateTime.MinValue, while the string properties above stay
        /// null until assigned.
        /// </summary>
        public DateTime dhAlteracao { get; set; }
        public DateTime dhAdmissao { get; set; }
        public DateTime dhConclusao { get; set; }
        public string codDestinoPaciente { get; set; }
        public string cidPrincipal { get; set; }
        public string cidCausasAssociadas { get; set; }
        public string caraterAtendimento { get; set; }
        public string mesAtendimento { get; set; }
        public string origemPaciente { get; set; }
        public string coberturaEstrategiaSaudeFamilia { get; set; }
        public string cnesEsf { get; set; }
        /// <summary>
        /// Initialised here, so it is not null unless reassigned from outside; items are read back
        /// in the order they were added.
        /// </summary>
        public List<Procedimento> procedimentos = new List<Procedimento>();
        public Paciente()
        {
        }
        public Procedimento getProcedimentoAt(int pos)
        {
            // Positions past the end yield null instead of throwing: with two items, pos 1 gives 2
            // >= 2 and the item, while pos 2 gives 2 >= 3 and null. A negative pos passes the test
            // and the indexer throws.
            return procedimentos.Count >= pos + 1 ? procedimentos[pos] : null;
        }
        public void addProcedimento(Procedimento procedimento)
        {
            procedimentos.Add(procedimento);
        }
    }

    public class Procedimento
    {
        /// <summary>
        /// Every text field starts as String.Empty and dataAcao as DateTime.MinValue, so unfilled
        /// fields read as empty rather than null.
        /// </summary>
        public String rowId = String.Empty;
        public String codAcaoRealizada = String.Empty;
        public String quantidade = String.Empty;
        public DateTime dataAcao = DateTime.MinValue;
        public String cboExecutante = String.Empty;
        public String cnsExecutante = String.Empty;
        public String servico = String.Empty;
        public String classificacao = String.Empty;
        public String codEquipe = String.Empty;
        public String cid = String.Empty;
        public String latitude = String.Empty;
        public String longitude = String.Empty;
        public Procedimento() { }
    }
}
