/*
 * Holds one patient's registration data as private string fields with getters and setters, plus a
 * few public identifiers. Each setter writes its field and also records the value in
 * valoresCampos, keyed by the uppercased form label of that field. setValorPorComponente works the
 * other way, taking a component's label and value. It matches the uppercased label against those
 * same keys and writes only the field, so valoresCampos is not touched by that path.
 * TFNoProntuario fills nuProntuario through a shared TFCns.infoPaciente instance.
 */
using System;
using System.Collections.Generic;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    public class InfoPacienteVO
    {
        /// <summary>
        /// Every field starts as an empty string, so the getters return "" rather than null until a
        /// setter assigns something else.
        /// </summary>
        private string nome = "";
        private string dataNascimento = "";
        private string nacionalidade = "";
        private string racaCor = "";
        private string etnia = "";
        private string nomeMae = "";
        private string nomeResponsavel = "";
        private string municipioResidencia = "";
        private string uf = "";
        private string cep = "";
        private string endereco = "";
        private string complemento = "";
        private string telCelular = "";
        private string telContato = "";
        private string sexo = "";
        /// <summary>
        /// Keys are the uppercased label texts, for example "Nome do paciente".ToUpper() gives
        /// "NOME DO PACIENTE". The same strings appear as the cases in setValorPorComponente.
        /// </summary>
        public Dictionary< string, string> valoresCampos = new Dictionary<string, string>();

        /// <summary>
        /// These public fields have no setter and no dictionary entry. cns is filled only by the
        /// "CARTÃO NACIONAL SAÚDE" case, and nuProntuario by TFNoProntuario; cnes and codEquipe are
        /// not assigned in this class.
        /// </summary>
        public string cns = "";
        public string nuProntuario = "";
        public string cnes= "";
        public string codEquipe= "";
        public string getNome()
        {
            return nome;
        }
        public void setNome(String nome)
        {
            this.nome = nome;
            // The field is assigned first, so the dictionary stores the same reference the getter
            // returns.
            valoresCampos["Nome do paciente".ToUpper()] = this.nome;
        }
        public string getDataNascimento()
        {
            return dataNascimento;
        }
        public void setDataNascimento(String dataNascimento)
        {
            this.dataNascimento = dataNascimento;
            // The key keeps its trailing space, "DATA NASCIMENTO (DD/MM/AAAA) ", and callers of
            // setValorPorComponente must pass the label with that space for the case to match.
            valoresCampos["Data nascimento (DD/MM/AAAA) ".ToUpper()] = this.dataNascimento;
        }
        public string getNacionalidade()
        {
            return nacionalidade;
        }
        public void setNacionalidade(String nacionalidade)
        {
            this.nacionalidade = nacionalidade;
            valoresCampos["Nacionalidade".ToUpper()] = this.nacionalidade;
        }
        public string getRacaCor()
        {
            return racaCor;
        }
        public void setRacaCor(String racaCor)
        {
            this.racaCor = racaCor;
            // ToUpper uses the current culture, so accented letters are uppercased as well:
            // "Raça/Cor" becomes "RAÇA/COR", which matches the case in setValorPorComponente.
            valoresCampos["Raça/Cor".ToUpper()] = this.racaCor;
        }
        public string getEtnia()
        {
            return etnia;
        }
        public void setEtnia(String etnia)
        {
            this.etnia = etnia;
            valoresCampos["Etnia Indígena".ToUpper()] = this.etnia;
        }
        public string getNomeMae()
        {
            return nomeMae;
        }
        public void setNomeMae(String nomeMae)
        {
            this.nomeMae = nomeMae;
            valoresCampos["Nome da mãe".ToUpper()] = this.nomeMae;
        }
        public string getNomeResponsavel()
        {
            return nomeResponsavel;
        }
        public void setNomeResponsavel(String nomeResponsavel)
        {
            this.nomeResponsavel = nomeResponsavel;
            valoresCampos["Nome do responsável".ToUpper()] = this.nomeResponsavel;
        }
        public string getMunicipioResidencia()
        {
            return municipioResidencia;
        }
        public void setMunicipioResidencia(String municipioResidencia)
        {
            this.municipioResidencia = municipioResidencia;
            valoresCampos["Município de residência".ToUpper()] = this.municipioResidencia;
        }
        public string getUf()
        {
            return uf;
        }
        public void setUf(String uf)
        {
            this.uf = uf;
            valoresCampos["UF".ToUpper()] = this.uf;
        }
        /// <summary>
        /// Backing field for the IBGE municipality code, read and written through
        /// getCodIbgeMunicipio and setCodIbgeMunicipio and the "COD. IBGE MUNICÍPIO" case.
        /// </summary>
        private string dbIbgeMunicipio =  "";
        public string getCodIbgeMunicipio()
        {
            return this.dbIbgeMunicipio;
        }
        public void setCodIbgeMunicipio(String codIbgeMunicipio)
        {
            this.dbIbgeMunicipio = codIbgeMunicipio;
            valoresCampos["Cod. IBGE Município".ToUpper()] = this.dbIbgeMunicipio;
        }
        public string getCep()
        {
            return cep;
        }
        public void setCep(String cep)
        {
            this.cep = cep;
            // Because keys come from the label text, renaming a label here without changing the
            // matching case below breaks the mapping between the two paths.
            valoresCampos["CEP de residência (NNNNNNNN)".ToUpper()] = this.cep;
        }
        public string getEndereco()
        {
            return endereco;
        }
        public void setEndereco(String endereco)
        {
            this.endereco = endereco;
            valoresCampos["Endereço (Rua, Número)".ToUpper()] = this.endereco;
        }
        public string getComplemento()
        {
            return complemento;
        }
        public void setComplemento(String complemento)
        {
            this.complemento = complemento;
            valoresCampos["Complemento".ToUpper()] = this.complemento;
        }
        public string getTelCelular()
        {
            return telCelular;
        }
        public void setTelCelular(String telCelular)
        {
            this.telCelular = telCelular;
            valoresCampos["Telefone celular (nnnnnnnnnn)".ToUpper()] = this.telCelular;
        }
        public string getTelContato()
        {
            return telContato;
        }
        public void setTelContato(String telContato)
        {
            this.telContato = telContato;
            valoresCampos["Telefone contato (nnnnnnnnnn)".ToUpper()] = this.telContato;
        }
        public string getSexo()
        {
            return sexo;
        }
        public void setSexo(String sexo)
        {
            this.sexo = sexo;
            valoresCampos["Sexo".ToUpper()] = this.sexo;
        }

        /// <summary>
        /// The label is uppercased and compared with the fixed uppercase cases. An unknown label is
        /// silently ignored, and a null nome throws. valor is dereferenced only when a case
        /// matches, so a null valor with an unmatched label does not throw. Only the field changes
        /// here, so after this call valoresCampos can hold an older value for the same label.
        /// </summary>
        public void setValorPorComponente(string nome, ValorVO valor)
        {
            switch (nome.ToUpper())
            {
                case "TELEFONE CONTATO (NNNNNNNNNN)":
                        telContato = valor.valor;
                        break;
                    case "TELEFONE CELULAR (NNNNNNNNNN)":
                        telCelular = valor.valor;
                        break;
                    case "COMPLEMENTO":
                        complemento = valor.valor;
                        break;
                    case "ENDEREÇO (RUA, NÚMERO)":
                        endereco = valor.valor;
                        break;
                    case "CEP DE RESIDÊNCIA (NNNNNNNN)":
                        cep = valor.valor;
                        break;
                    case "COD. IBGE MUNICÍPIO":
                        dbIbgeMunicipio = valor.valor;
                        break;
                    case "UF":
                        uf = valor.valor;
                        break;
                    case "MUNICÍPIO DE RESIDÊNCIA":
                        municipioResidencia = valor.valor;
                        break;
                    case "NOME DO RESPONSÁVEL":
                        nomeResponsavel = valor.valor;
                        break;
                    case "NOME DA MÃE":
                        nomeMae = valor.valor;
                        break;
                    case "ETNIA INDÍGENA":
                        etnia = valor.valor;
                        break;
                    case "RAÇA/COR":
                        racaCor = valor.valor;
                        break;
                    case "NACIONALIDADE":
                        nacionalidade = valor.valor;
                        break;
                    case "DATA NASCIMENTO (DD/MM/AAAA) ":
                        dataNascimento = valor.valor;
                        break;
                    case "NOME DO PACIENTE":
                        this.nome = valor.valor;
                        break;
                    // The only way cns gets set in this class. The label has no setter or
                    // dictionary counterpart.
                    case "CARTÃO NACIONAL SAÚDE":
                        cns = valor.valor;
                        break;
                    case "SEXO":
                        sexo = valor.valor;
                        break;
                }
        }
    }
}
