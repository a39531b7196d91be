/*
 * Loads one repeatable container's values for an instance and groups them by row into a static
 * dictionary keyed by the row number as text. The positional getters then read that map for list
 * display. The constructor replaces the map, so every adapter sees only the most recently loaded
 * container. A position is an index into the dictionary's enumeration order, so the same index in
 * getId, getItem and getDescricaoItem names the same row while the map is unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.instancia;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.container;

namespace QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade.util
{
    public class ValoresRepetiveisListAdapter
    {
        /// <summary>
        /// Static, so it is shared across adapters and also reached directly through
        /// deleteValoresLinha.
        /// </summary>
        public static Dictionary<String, List<ValorVO>> valoresOrg = new Dictionary<string, List<ValorVO>>();
        List<ValorVO> valores = new List<ValorVO>();


        public ValoresRepetiveisListAdapter(InstanciaVO instancia, ContainerVO container, DBHelper db)
        {

            // Reset first so rows from a previously loaded container do not mix into this one.
            limpaValoresOrg();
            valores = db.getValoresPorInstanciaContainerRepetivel(instancia.id, container.id);


            foreach (ValorVO val in valores)
            {
                // Values with linha 2, 2 and 3 produce key "2" holding two values and key "3"
                // holding one.
                if (!valoresOrg.ContainsKey(val.linha + ""))
                {
                    List<ValorVO> lstOne = new List<ValorVO>();
                    lstOne.Add(val);
                    valoresOrg[val.linha + ""] = lstOne;
                }
                else
                {
                    valoresOrg[val.linha + ""].Add(val);
                }
            }
        }

        /// <summary>
        /// Apaga os valores de uma determinada linha de operações repetíveis de dentro da lista valoresOrg por valor e
        ///  não por posição desta lista
        /// </summary>
        /// <param name="linha">chave da linha dos valores repetiveis a serem apagados</param>
        public static void deleteValoresLinha(int linha)
        {
            if (valoresOrg != null && valoresOrg.Count > 0)
            {
                foreach (string chave in valoresOrg.Keys)
                {
                    // Every list is created holding one value, so ElementAt(0) always finds a row
                    // number.
                    ValorVO val = valoresOrg[chave].ElementAt(0);
                    if (linha == val.linha)
                    {
                        valoresOrg.Remove(chave);
                        // Leaving the loop right after Remove is required, because enumerating
                        // Keys again after the dictionary changed would throw
                        // InvalidOperationException.
                        break;
                    }
                }
            }
        }

        public int getCount()
        {
            return valoresOrg.Count;
        }

        public string getId(int position)
        {
            if (valoresOrg.Count == 0)
            {
                return null;
            }
            // A position at or beyond Count throws ArgumentOutOfRangeException from ElementAt.
            return valoresOrg.Keys.ElementAt(position);
        }

        public KeyValuePair<string, List<ValorVO>> getItem(int position)
        {
            if (valoresOrg.Count == 0)
            {
                // The default pair has a null key and a null list.
                return new KeyValuePair<string, List<ValorVO>>();
            }
            return valoresOrg.ElementAt(position);
        }

        public RepresentacaoLinha getItemRepresentado(int position)
        {
            if (valoresOrg.Count == 0)
            {
                return null;
            }
            RepresentacaoLinha item = new RepresentacaoLinha();
            // getItem is evaluated here and twice more, and each call walks the enumeration again
            // to reach the position.
            item.valor = getDescricaoItem(position);
            item.id = getItem(position).Key;
            item.valores = getItem(position).Value;
            return item;
        }

        public string[] getHeader()
        {
            string[] header = null;
            if (getItemRepresentado(0) == null)
            {
                return header;
            }
            // One slot per value in the first row plus the leading "id" column; for example, 3
            // values give 4 entries.
            header = new string[getItemRepresentado(0).valores.Count + 1];
            header[0] = "id";
            int i = 1;
            foreach (ValorVO val in getItem(0).Value)
            {
                ContainerVO c = val.container;
                ComponenteVO cmp = val.componente;
                // A non-blank container title wins; otherwise the component's name is used, so
                // componente must be set when the container has no title.
                if ((c != null) && (c.titulo != null) && (c.titulo.Trim().Length > 0))
                {
                    header[i++] = c.titulo;
                }
                else
                {
                    header[i++] = cmp.nome;
                }
            }
            return header;
        }

        

        public string getDescricaoItem(int position)
        {
            int i = 0;
            string descricao = "";
            foreach (ValorVO val in getItem(position).Value)
            {
                ContainerVO c = val.container;
                ComponenteVO cmp = val.componente;
                if (i > 0)
                {
                    // Entries are joined as "title: value"; two values give "A: 1; B: 2".
                    descricao += "; ";
                }
                if ((c != null) && (c.titulo != null) && (c.titulo.Trim().Length > 0))
                {
                    descricao += c.titulo + ": ";
                }
                else
                {
                    descricao += cmp.nome + ": ";
                }
                descricao += val.valor;
                i++;
            }
            return descricao;
        }

        public static void limpaValoresOrg() {
            // Assigns a new dictionary instead of clearing the old one.
            valoresOrg = new Dictionary<string, List<ValorVO>>();
        }
    }

   public class RepresentacaoLinha
    {
        public string id;
        public string valor;
        public List<ValorVO> valores;

        /// <summary>
        /// List controls display an item's text through ToString, so a row shows its description.
        /// </summary>
        public override string ToString()
        {
            return valor;
        }
    }
	

}
