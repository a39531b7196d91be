/*
 * Turns answers from a home-care questionnaire into the fixed-width fields of a Paciente and its
 * Procedimento list, then writes them out as report lines. strContainer and stringEspacometro are
 * called once per answer with a numeric id; most cases pad or cut the text to its output width, or
 * map labels and lookup tables to codes. getInfoPacienteSaida then joins those fields into one 04
 * line for the patient and one 05 line per procedure. getHeader builds the 01 line, whose control
 * code is computed from stored answers of the same form instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using RAASADMobile.Objects;
using System.Globalization;
using System.Data.SqlClient;

namespace RAASADMobile.Module
{
	class ModuleEspacometro
	{
        /// <summary>
        /// Handles answers grouped by container id: 4 and 8 keep only the first character, 5 and 6
        /// translate a label into a two-digit code, and 7 or any other id changes nothing. An empty
        /// value for 4 or 8 makes Substring throw.
        /// </summary>
        public static void strContainer(int container, String valor, Paciente paciente)
        {
            String formato = "";
            switch (container)
            {
                case 4: // cobertura estrategia Saude da Familia

                    paciente.coberturaEstrategiaSaudeFamilia = valor.Substring(0, 1);
                    break;

                case 5: // destino do paciente ao sair da unidade


                    // Labels are compared after ToUpper, so "Alta clínica" becomes "ALTA CLÍNICA"
                    // and maps to 01. Any label not listed, including an empty answer, falls
                    // through to 07.
                    if (valor.ToUpper().Equals("PERMANÊNCIA")) { formato = "00"; }
                        else if (valor.ToUpper().Equals("ALTA CLÍNICA")) { formato = "01";}
                        else if (valor.ToUpper().Equals("ENCAMINHAMENTO AD1")) { formato = "02";}
                        else if (valor.ToUpper().Equals("ALTA ADMINISTRATIVA")) { formato = "03";}
                        else if (valor.ToUpper().Equals("ADMISSÃO NA URGÊNCIA")) { formato = "04";}
                        else if (valor.ToUpper().Equals("INTERNAÇÃO HOSPITALAR")) { formato = "05";}
                        else if (valor.ToUpper().Equals("ÓBITO")) { formato = "06";}
                        else { formato = "07"; }

                    paciente.codDestinoPaciente = formato;
                    break;

                case 6: // origem do paciente

                    // Same upper-case matching as above; every unlisted origin becomes 05.
                    if (valor.ToUpper().Equals("SERVIÇO DE URGÊNCIA")) { formato = "01"; }
                        else if (valor.ToUpper().Equals("ATENÇÃO BÁSICA")) { formato = "02"; }
                        else if (valor.ToUpper().Equals("INTERNAÇÃO HOSPITALAR")) { formato = "03"; }
                        else if (valor.ToUpper().Equals("CENTRO ONCOLÓGICO")) { formato = "04"; }
                        else { formato = "05"; }
                    
                    paciente.origemPaciente = formato;
                    break;

                case 8: // sexo

                    paciente.sexo = valor.Substring(0, 1);

                    break;

                case 7:

                    break;                    
            }
        }


        /// <summary>
        /// Stores one answer in the patient, chosen by component id. When rowId is positive the
        /// answer belongs to a procedure row, and cases 43 to 53 always write into the last
        /// procedure in the list. Ids 10 to 24, 36, 41 and 42 are accepted and ignored.
        /// </summary>
        public static void stringEspacometro(int componente, String valor, Paciente paciente, int rowId)
        {
            // formato starts as the raw value, so cases that skip reformatting store the answer
            // unchanged.
            String formato = valor;

            if (rowId > 0)
            {
                // The answers come grouped by row: a new procedure starts when the row number
                // changes, and keeps that row number, so rows may have gaps (1 and 3).
                if (paciente.procedimentos.Count == 0 || paciente.procedimentos[paciente.procedimentos.Count - 1].rowId != rowId.ToString())
                {
                    Procedimento proc = new Procedimento();
                    proc.rowId = rowId.ToString();
                    paciente.addProcedimento(proc);
                }                
            }

            switch (componente)
            { 
                // Nome Estabelecimento
                case 1:

                    paciente.nomeEstabelecimento = valor;
                    break;

                // CNES
                case 2:

                    paciente.cnes = valor;
                    break;

                case 3: // Mes de atendimento

                    // Longer values are read as MM/yyyy and rewritten as yyyyMM; a value of four
                    // characters or fewer is stored as given. A longer value in another layout
                    // makes ParseExact throw.
                    if (valor.Length > 4)
                    {
                        DateTime dataEntrada = DateTime.ParseExact(valor, "MM/yyyy" , CultureInfo.InvariantCulture);
                        formato = dataEntrada.ToString("yyyyMM", CultureInfo.InvariantCulture);
                    }

                    paciente.mesAtendimento = formato;
                    break;

                case 4: // data admissao

                    // A value under eight characters leaves dhAdmissao as it was; longer text must
                    // match dd/MM/yyyy or ParseExact throws.
                    if (valor.Length < 8) break;
                    paciente.dhAdmissao = DateTime.ParseExact(valor, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                    break;

                case 5: // data de conclusao

                    if (valor.Length < 8) break;
                    paciente.dhConclusao = DateTime.ParseExact(valor, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                    break;

                case 6: // Cid principal do paciente

                    paciente.cidPrincipal = valor;
                    break;

                case 7: // prontuario

                    paciente.prontuario = valor;
                    break;

                case 8: // cod_cnes_esf

                    // PadRight only pads, so a value of seven characters or more is stored whole.
                    String cnesEsf = valor.PadRight(7);

                    paciente.cnesEsf = cnesEsf;

                    break;

                case 9: // cid causas associadas

                    paciente.cidCausasAssociadas = valor;
                    break;

                case 25: // complemento

                    // The value is cut to at most 10 characters and then padded to exactly 10, so
                    // the column keeps a fixed width. Cases 30 to 35 and 39 follow the same
                    // pattern with widths 11, 30, 15, 11, 30, 30 and 30.
                    String complemento = valor.Length > 10 ?  valor.Substring(0,10) : valor;
                        
                    paciente.complemento = complemento.PadRight(10);
                    break;

                case 26: // UF e cod ibge do paciente

                   // Needs more than two characters: the first two become the UF, and the whole
                   // value is kept as the IBGE code.
                   if (valor.Length <= 2) break;
                   paciente.uf = valor.Substring(0, 2);
                   paciente.codIBGE = valor;
                   break;

                case 27: // raca

                    // This is an exact, case-sensitive match without ToUpper; anything else,
                    // including lower-case labels, becomes 99.
                    if (valor.Equals("BRANCA")) { formato = "01"; }
                    else if (valor.Equals("PRETA")) { formato = "02"; }
                    else if (valor.Equals("PARDA")) { formato = "03"; }
                    else if (valor.Equals("AMARELA")) { formato = "04"; }
                    else if (valor.Equals("INDIGENA")) { formato = "05"; }
                    else { formato = "99"; }

                    paciente.raca = formato;
                    break;

                case 28: // nacionalidade                    

                    System.Data.DataTable table = new System.Data.DataTable();

                    // Single quotes are doubled so that a name containing an apostrophe still
                    // forms a valid SQL literal.
                    String sqlTabelaTipoAtividade = "select co_nacionalidade from sgas_nacionalidade where ds_nacionalidade = '"+valor.Replace("'", "''")+"'";

                    table = ModuleConnect.ReadSQLCEDataTable(sqlTabelaTipoAtividade, ModuleConnect.CACHE_DESKTOP);

                    if (table.Rows.Count > 0)
                    {
                        formato = table.Rows[0]["co_nacionalidade"].ToString();
                    }
                    else formato = "";

                    // An empty lookup leaves three blanks here. getInfoPacienteSaida later trims
                    // the value and fills it with zeros, so it becomes 000.
                    paciente.nacionalidade = formato.PadRight(3);

                    break;

                case 29: // data de nascimento

                    // Only values longer than eight characters are parsed as dd/MM/yyyy and
                    // rewritten as yyyyMMdd; shorter text is stored as given.
                    if (valor.Length > 8)
                    {
                        DateTime dataNasc = DateTime.ParseExact(valor, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                        formato = dataNasc.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                    }

                    paciente.data_nascimento = formato;
                    break;

                case 30: // telefone contato

                    String telContato = valor.Length > 11 ?  valor.Substring(0,11) : valor;
                    paciente.tel_contato = telContato.PadRight(11);
                    break;

                case 31: // nome responsavel

                    String nome_responsavel = valor.Length > 30 ?  valor.Substring(0,30) : valor;
                    paciente.nome_responsavel = nome_responsavel.PadRight(30);
                    break;

                case 32: // cns

                    String cns = valor.Length > 15 ?  valor.Substring(0,15) : valor;    
                    paciente.cns = cns.PadRight(15);
                    break;

                case 33: // telefone celular

                    String telCelular = valor.Length > 11 ? valor.Substring(0,11) : valor;
                    paciente.tel_celular = telCelular.PadRight(11);
                    break;

                case 34: // endereco

                    String endereco = valor.Length > 30 ?  valor.Substring(0,30) : valor;
                    paciente.endereco = endereco.PadRight(30);
                    break;

                case 35: // nome paciente

                    String nome = valor.Length > 30 ?  valor.Substring(0,30) : valor;
                    paciente.nome = nome.PadRight(30);
                    break;

                case 37: // sigla orgao emissao

                    int pos = valor.IndexOf("(");
                    if (pos >= 0)
                    {
                        formato = valor.Substring(pos + 1, 2);
                    }
                    else
                    {
                        formato = "";
                    }
                    break;

                case 38: // etnia

                    table = new System.Data.DataTable();
                    String sql = "select co_tribo_indigena from sgas_tribo_indigena where no_tribo_indigena = '" + valor.Replace("'", "''") + "'";                                        

                    table = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.CACHE_DESKTOP);

                    if (table.Rows.Count > 0)
                    {
                        formato = table.Rows[0]["co_tribo_indigena"].ToString();
                    }
                    else formato = "";

                    // The tribe code is looked up by exact name and padded to four characters; no
                    // match yields four blanks.
                    paciente.etnia = formato.PadRight(4);

                    break;

                case 39: // nome da mae

                    String nome_mae = valor.Length > 30 ?  valor.Substring(0,30) : valor;
                    paciente.nome_mae = nome_mae.PadRight(30);
                    break;

                case 10: // co_endereco
                    break;
                case 11: // co_endereco_complemento
                    break;
                case 12: // numero_nascido_vivo
                    break;
                case 13: // peso_nascer
                    break;
                case 14: // sem_identificacao
                    break;
                case 15: // qui_regioes
                    break;
                case 16: // in_regiao_doenca
                    break;
                case 17: // cid_pri_compoe_cid_regioes
                    break;
                case 18: // CI_CID_SEC_NOTIFICACAO
                    break;
                case 19: // IN_SEXO_DETERMINADO_BIOLOGICO
                    break;
                case 20: // IN_GENERO
                    break;
                case 21: // no_cliente
                    break;
                case 22: // tp_sit_prof
                    break;
                case 23: // tp_esc
                    break;
                case 24: // endereco numero
                    break;
                case 36: // num doc paciente
                    break;

                case 40: // cep

                    // Padded to eight characters but never cut.
                    paciente.cep = valor.PadRight(8);
                    break;

                case 41: // nome fantasia
                    break;

                case 42: // cnpj estabelecimento

                    break;

                case 43: // cod classificação do servico rasadm


                    // With rowId 0 and an empty procedure list, the index here is -1 and the call
                    // throws.
                    paciente.procedimentos[paciente.procedimentos.Count - 1].classificacao = valor.PadRight(3);

                    break;

                case 44: // cod ação realizada

                    paciente.procedimentos[paciente.procedimentos.Count - 1].codAcaoRealizada = valor.PadRight(10);
                    // getCodigoControle later sums the stored answers of component 44.

                    break;

                case 45: // cod serviço

                    paciente.procedimentos[paciente.procedimentos.Count - 1].servico = valor.PadRight(3);

                    break;

                case 46: // cid

                    paciente.procedimentos[paciente.procedimentos.Count - 1].cid = valor.PadRight(4);

                    break;

                case 47: // CNS executante

                    paciente.procedimentos[paciente.procedimentos.Count - 1].cnsExecutante = valor.PadRight(15);

                    break;

                case 48: // cbo executante

                    paciente.procedimentos[paciente.procedimentos.Count - 1].cboExecutante = valor.PadRight(6);

                    break;

                case 49: // Data AAAAMMDD / vinculação - REGISTRO 4 DEVE SE REPETIR

                    // Only strings longer than eight characters are parsed. Otherwise dataAcao
                    // becomes DateTime.MinValue, which the 05 line writes as eight blanks.
                    if (valor.Length > 8)
                    {
                        paciente.procedimentos[paciente.procedimentos.Count - 1].dataAcao = DateTime.ParseExact(valor, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                    }
                    else { paciente.procedimentos[paciente.procedimentos.Count - 1].dataAcao = DateTime.MinValue; }
                    
                    break;

                case 50: // equipe =/ (4 primeiros digitos micro/ 4 últimos digitos numero) - REGISTRO 4 DEVE SE REPETIR

                    // Stored padded to 12 characters; getInfoPacienteSaida later splits it after
                    // the fourth character.
                    paciente.procedimentos[paciente.procedimentos.Count - 1].codEquipe = valor.PadRight(12);

                    break;

                case 51: // quantidade produzida - REGISTRO 4 DEVE SE REPETIR

                    // Zero-filled on the left to six characters, so 7 becomes 000007; longer
                    // values are kept whole.
                    paciente.procedimentos[paciente.procedimentos.Count - 1].quantidade = valor.PadLeft(6, '0');

                    break;

                case 52: // latitude

                    paciente.procedimentos[paciente.procedimentos.Count - 1].latitude = valor;

                    break;

                case 53: // longitude

                    paciente.procedimentos[paciente.procedimentos.Count - 1].longitude = valor;

                    break;
            }
        }


        /// <summary>
        /// Returns the patient's output lines: element 0 is the 04 record and elements 1 to n are
        /// 05 records, in the order of the procedure list. Column positions depend on the padding
        /// applied when answers were stored, so a field stored shorter than its width shifts every
        /// later column.
        /// </summary>
        public static String[] getInfoPacienteSaida(Paciente paciente)
        {
            //120 campos do registro 04
            StringBuilder linha = new StringBuilder();
            linha.Append("04");                      //pos 1-2
            linha.Append(paciente.uf);                       //3-4
            linha.Append(paciente.mesAtendimento);           //5-10
            linha.Append(paciente.cnes);        //11-17
            linha.Append(paciente.cns);         //18-32
            // DateTime.MinValue stands for no date and is written as eight blanks, keeping the
            // width.
            linha.Append(paciente.dhAdmissao == DateTime.MinValue ? "        " : paciente.dhAdmissao.ToString("yyyyMMdd", CultureInfo.InvariantCulture));  //33-40
            linha.Append(paciente.dhConclusao == DateTime.MinValue ? "        " : paciente.dhConclusao.ToString("yyyyMMdd", CultureInfo.InvariantCulture));    //41-48
            linha.Append(paciente.nome);        //49-78
            // Zero-filled on the left to ten characters; a null gives ten zeros.
            linha.Append((paciente.prontuario != null) ? paciente.prontuario.PadLeft(10,'0') : "".PadLeft(10, '0'));       //79-88
            linha.Append(paciente.nome_mae);    //89-118
            linha.Append(paciente.endereco);    //119-148
            linha.Append("     ");                                      //149-153
            linha.Append(paciente.complemento);    //154-163
            linha.Append(paciente.cep);           //164-171
            // A null code becomes seven blanks; an existing code is right-padded to seven.
            linha.Append((paciente.codIBGE != null) ? paciente.codIBGE.PadRight(7,' ') : "".PadLeft(7,' ')); //172-178
            linha.Append(paciente.data_nascimento); //179-186
            linha.Append(paciente.sexo);        //187

            linha.Append((paciente.raca));   //188-189
            linha.Append(paciente.nome_responsavel);    //190-219
            // The value is trimmed and then zero-filled on the left, so "10 " becomes "010" and a
            // null becomes "000".
            linha.Append((paciente.nacionalidade != null) ? paciente.nacionalidade.Trim().PadLeft(3,'0') : "000");  //220-222
            linha.Append(paciente.etnia);       //223-226
            String telContato = "".PadLeft(11,' ');
            if (paciente.tel_contato != null)
            {
                // Only the first space is removed before padding back to 11. Because stored
                // numbers are already padded, a short number just loses and regains one trailing
                // blank; only an inner space, as in "12 345", is really dropped.
                telContato = (paciente.tel_contato.Contains(' ')) ? paciente.tel_contato.Remove(paciente.tel_contato.IndexOf(' '), 1).PadRight(11,' ') : paciente.tel_contato.PadRight(11, ' ');
            }
            String telCelular = "".PadLeft(11, ' ');
            if (paciente.tel_celular != null)
            {
                telCelular = (paciente.tel_celular.Contains(' ')) ? paciente.tel_celular.Remove(paciente.tel_celular.IndexOf(' '), 1).PadRight(11,' ') : paciente.tel_celular.PadRight(11, ' ');
            }
            linha.Append(telContato.PadLeft(11,' '));
            linha.Append(telCelular.PadLeft(11, ' '));
            linha.Append(paciente.codDestinoPaciente);
            linha.Append(paciente.dhConclusao == DateTime.MinValue ? "        " : paciente.dhConclusao.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
            linha.Append((paciente.cidPrincipal != null) ? paciente.cidPrincipal.PadRight(16) : "".PadRight(16));
            linha.Append((paciente.cidCausasAssociadas != null) ? paciente.cidCausasAssociadas.PadRight(4) : "".PadRight(4));
            linha.Append("  ");
            linha.Append(paciente.origemPaciente);
            linha.Append(paciente.coberturaEstrategiaSaudeFamilia);
            linha.Append(paciente.cnesEsf);
            // The procedure count is zero-filled to five digits, so 3 procedures give 00003.
            linha.Append(paciente.procedimentos.Count.ToString().PadLeft(5, '0'));
            linha.Append(paciente.codDestinoPaciente);
            linha.Append("MOB");
            linha.Append("    ");
            
            // Sized as procedures + 1 so that slot 0 holds the 04 line and the following slots
            // hold the 05 lines.
            String[] infoPacienteSaida = new String[paciente.procedimentos.Count + 1];
            infoPacienteSaida[0] = linha.ToString();

            int count = 1;
            foreach (Procedimento proc in paciente.procedimentos)
            {
                linha = new StringBuilder();
                //73 campos do registro 05
                linha.Append("05");     //pos 1-2
                linha.Append(paciente.uf); //pos 3-4
                linha.Append(paciente.mesAtendimento); //pos 5-10
                linha.Append(paciente.cnes);//pos 11-17
                linha.Append(paciente.cns); //pos 18-32
                linha.Append((paciente.dhAdmissao == DateTime.MinValue) ? "        " : paciente.dhAdmissao.ToString("yyyyMMdd", CultureInfo.InvariantCulture));     //pos 33-40
                linha.Append(proc.codAcaoRealizada);    //pos 41-50
                linha.Append(proc.cboExecutante);  //pos 51-56
                linha.Append(proc.cnsExecutante);  //pos 57-71
                linha.Append(proc.dataAcao == DateTime.MinValue ? "        " : proc.dataAcao.ToString("yyyyMMdd", CultureInfo.InvariantCulture));     //72-79
                linha.Append(proc.servico);              //pos 80-82
                linha.Append(proc.classificacao);        //pos 83-85

                // A stored team value such as "12345678" plus four blanks gives codMicro "1234"
                // and codEquipe "5678" followed by four blanks. The line writes codEquipe before
                // codMicro. A null or empty value yields 0000 for both.
                String codMicro = (proc.codEquipe!=null && !proc.codEquipe.Equals(String.Empty)) ? proc.codEquipe.Substring(0,4) : "0000";
                String codEquipe = (proc.codEquipe!=null && !proc.codEquipe.Equals(String.Empty)) ? proc.codEquipe.Substring(4) : "0000";

                linha.Append(codEquipe);
                linha.Append(codMicro);
                linha.Append(proc.quantidade);
                linha.Append("MOB");
                linha.Append(proc.cid.PadRight(4,' '));
                linha.Append("    ");

                infoPacienteSaida[count++] = linha.ToString();
            }

            return infoPacienteSaida;
        }

        /// <summary>
        /// With instanciaId 0 or less, only the 7-character prefix is returned. Otherwise
        /// competencia from the instance row comes next, then the fixed sequence 000001, the
        /// control code and a constant tail. An id with no matching row makes Rows[0] throw.
        /// </summary>
        public static String getHeader(int instanciaId)
        {
            StringBuilder header = new StringBuilder();

            header.Append("01");
            header.Append("#RAS#");

            if (instanciaId > 0)
            {
                String sql = "select * from form_instancia where id = " + instanciaId;
                System.Data.DataTable table = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);

                header.Append(table.Rows[0]["competencia"].ToString());
                header.Append("1".PadLeft(6, '0'));
                header.Append(getCodigoControle(instanciaId));
                header.Append("ASDASDASDSA                   DSDSDS22222222222222SDSADASDA                               E2012052101.02          201204b");
            }

            return header.ToString();
        }

        /// <summary>
        /// Adds the sum of the stored action codes (component 44) to the value the database
        /// computes from the CNS (32) and CNES (2) answers. It then takes the remainder modulo 1111
        /// and adds 1111, so a non-negative total gives 1111 to 2221. For example, 2500 gives 278
        /// and returns 1389.
        /// </summary>
        private static String getCodigoControle(int instanciaId)
        {
            String sql = "select valor from form_valor where instancia_id = " + instanciaId + " and componente_id = 44";

            System.Data.DataTable table = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);

            Int64 soma = 0;
            // int.Parse accepts the surrounding blanks left by padding, but any non-digit text or
            // a value beyond the Int32 range throws.
            for (int i = 0; i < table.Rows.Count; i++) { soma += int.Parse(table.Rows[i][0].ToString()); }

            String sql2 = @"select (cns.valor + cnes.valor) as valor
                                    from form_valor cns, form_valor cnes
                                    where cns.[instancia_id] = " + instanciaId + " and cnes.[instancia_id] = " + instanciaId + @" and cns.[componente_id] =  32 and cnes.[componente_id] = 2";

            System.Data.DataTable codCount = ModuleConnect.ReadSQLCEDataTable(sql2, ModuleConnect.LOCAL_DATABASE);

            Int64 codigoControle = 0;
            // When there is no CNS/CNES pair the base stays 0; a result that is not an integer
            // makes Int64.Parse throw.
            if (codCount.Rows.Count > 0) { codigoControle = Int64.Parse(codCount.Rows[0]["valor"].ToString()); }

            long result = codigoControle + soma;
            long codigo = result % 1111;
            String codigoMobile = (codigo + 1111).ToString();

            return codigoMobile;
        }
	}
}
