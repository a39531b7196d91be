/*
 * Builds and maintains the establishment tree on the main form and handles the buttons around it,
 * using data read from the local database through ModuleConnect. The tree shows establishments
 * (mob_cnes), their teams, teams linked to them through mob_emad_emap, devices and, optionally,
 * patients. buscarArvore is the hub: every deletion made from the tree ends by calling it through
 * excluirTreeNode or directly, so the tree is rebuilt from the tables instead of being patched in
 * place. The Tag strings ("GERAL", "CNES", "EQUIPE <tipo>", "DEVICE", "PACIENTE") and the Name
 * keys set while building are what the button handlers later read to decide which rows to act on.
 * The remaining handlers manage the admin and mobile user grids, and each one reloads the grid it
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RAASADMobile.Module;
using RAASADMobile.Objects;
using RAASADMobile.Properties;

namespace RAASADMobile
{
    public partial class FormPrincipal : Form
    {
        /// <summary>
        /// Rebuilds treeViewCNES from scratch: it clears the tree, adds a root node, then nests
        /// each establishment, its top-level teams, their patients, linked teams and devices. It
        /// ends by highlighting the connected device through procurarSerialAtivo.
        /// </summary>
        public void buscarArvore()
        {
            // Once set, every later change to the tree goes through frm.Invoke instead of touching
            // treeViewCNES directly, so one flag picks the mode for the whole rebuild.
            bool invoke = false;
            try
            {
                // The index moves forward on each pass while removals shrink the collection, so
                // the loop can end in an exception. That exception is caught below and switches
                // the method to invoke mode.
                int cont = 0;
                while (treeViewCNES.Nodes.Count > 0)
                {
                    treeViewCNES.Nodes.Remove(treeViewCNES.Nodes[cont++]);
                }
            }
            catch (Exception e)
            {
                // Any exception while clearing switches to invoke mode. The clearing is then
                // redone through frm.clearNodesFromTree, and every later tree change in this
                // method is marshalled to the thread that owns frm.
                invoke = true;
                frm.Invoke(new Action(frm.clearNodesFromTree));
                Console.WriteLine(e.Message);
            }

            TreeNode noRaiz = new TreeNode();

            // Tag "GERAL" matches none of the branches in btnExcluirTree_Click or
            // btnNovaEquipe_Click, so the root can be neither deleted nor used as a parent.
            noRaiz.Name = "CNES";
            noRaiz.Text = "Estabelecimentos";
            noRaiz.Tag = "GERAL";

            if (!invoke)
            {
                treeViewCNES.Nodes.Add(noRaiz);
                treeViewCNES.Nodes[0].Expand();
            }
            else
            {
                frm.Invoke(new Action<TreeNode>(frm.addTreeNode), noRaiz);
            }

            string sqlCNES = "SELECT * FROM mob_cnes ORDER BY descricao_cnes";

            DataTable dtCNES = new DataTable();
            // Establishments come back sorted by description, and that order becomes the order of
            // the child nodes under the root.
            dtCNES = ModuleConnect.ReadSQLCEDataTable(sqlCNES, ModuleConnect.LOCAL_DATABASE);

           // The order of these images sets the ImageIndex values used below: 0 establishment, 1
           // team, 2 device, 3 device when selected, 4 patient.
           ImageList imgList = new ImageList();
            imgList.Images.Add(Resources.ico_cnes);
            imgList.Images.Add(Resources.ico_equipe);
            imgList.Images.Add(Resources.ico_device);
            imgList.Images.Add(Resources.ico_device_green);
            imgList.Images.Add(Resources.paciente);
            if(!invoke)
            {
                treeViewCNES.ImageList = imgList;
            }
            else
            {
                frm.Invoke(new Action<ImageList>(frm.addImageList), imgList);
            }
            

            // Each establishment row yields one node whose Name is num_cnes. Later lookups and
            // deletes read that key back from the selected node.
            for (int i = 0; i < dtCNES.Rows.Count; i++)
            {
                TreeNode noCNES = new TreeNode();
                noCNES.Name = dtCNES.Rows[i]["num_cnes"].ToString();
                noCNES.Text = dtCNES.Rows[i]["descricao_cnes"].ToString();
                noCNES.Tag = "CNES";
                noCNES.ImageIndex = 0;

                if (!invoke)
                {
                    // New establishment nodes are appended, which keeps the node being filled as
                    // the root's LastNode for the team step below.
                    treeViewCNES.Nodes[0].Nodes.Add(noCNES);
                }
                else
                {
                    frm.Invoke(new Action<TreeNode>(frm.addSubNode), noCNES);
                }

                // Only teams that never appear as id_equipe_emad in mob_emad_emap are listed here.
                // Linked teams are shown under their parent team instead, so they do not appear
                // twice.
                string sqlEquipe = "select equipe.* from mob_equipe equipe\r\n" +
                                   "                    where equipe.co_equipe not in (select eq.id_equipe_emad from mob_emad_emap eq)\r\n" +
                                   "                    and equipe.cnes_pai = '" + escaparSql(dtCNES.Rows[i]["num_cnes"].ToString()) + "'  ORDER BY nome_equipe";
                DataTable dtEquipe = new DataTable();
                dtEquipe = ModuleConnect.ReadSQLCEDataTable(sqlEquipe, ModuleConnect.LOCAL_DATABASE);

                for (int j = 0; j < dtEquipe.Rows.Count; j++)
                {
                    TreeNode noEquipe = new TreeNode();
                    noEquipe.Name = dtEquipe.Rows[j]["co_equipe"].ToString();
                    noEquipe.Text = dtEquipe.Rows[j]["nome_equipe"].ToString() + " (" + dtEquipe.Rows[j]["tipo_equipe"].ToString() + ")";
                    // The Tag carries the upper-cased team type. For example, tipo_equipe "emap"
                    // gives "EQUIPE EMAP", the exact value btnNovaEquipe_Click accepts as a
                    // parent.
                    noEquipe.Tag = "EQUIPE " + dtEquipe.Rows[j]["tipo_equipe"].ToString().ToUpper();
                    noEquipe.ImageIndex = 1;
                    noEquipe.SelectedImageIndex = 1;

                    if (!invoke)
                    {
                        // LastNode is the establishment added in this pass of the outer loop, so
                        // the team lands under the right establishment.
                        treeViewCNES.Nodes[0].LastNode.Nodes.Add(noEquipe);
                    }
                    else
                    {
                        frm.Invoke(new Action<TreeNode>(frm.addSubSubNode), noEquipe);
                    }

                    // Patients are added before linked teams and devices, so under a team node
                    // they appear first.
                    inserirNoPaciente(invoke, noEquipe);


                    // Loads the teams linked to this team, where this team's co_equipe is the
                    // id_equipe_emap side of mob_emad_emap.
                    string sqlEquipesVinculadas = "select equipe.* from mob_equipe equipe\r\n" +
                                    "                        inner join mob_emad_emap emap\r\n" +
                                    "                        on equipe.co_equipe = emap.id_equipe_emad\r\n" +
                                    "                        where emap.id_equipe_emap = '" + escaparSql(dtEquipe.Rows[j]["co_equipe"].ToString()) + "'";
                    DataTable dtEquipesVinculadas = new DataTable();
                    dtEquipesVinculadas = ModuleConnect.ReadSQLCEDataTable(sqlEquipesVinculadas, ModuleConnect.LOCAL_DATABASE);

                    for (int a = 0; a < dtEquipesVinculadas.Rows.Count; a++)
                    {
                        TreeNode noEquipeVinculada = new TreeNode();
                        noEquipeVinculada.Name = dtEquipesVinculadas.Rows[a]["co_equipe"].ToString();
                        noEquipeVinculada.Text = dtEquipesVinculadas.Rows[a]["nome_equipe"].ToString() + " (" + dtEquipesVinculadas.Rows[a]["tipo_equipe"].ToString() + ")";
                        noEquipeVinculada.Tag = "EQUIPE " + dtEquipesVinculadas.Rows[a]["tipo_equipe"].ToString().ToUpper();
                        noEquipeVinculada.ImageIndex = 1;
                        noEquipeVinculada.SelectedImageIndex = 1;

                        // Patients are attached to the linked team node before that node is added
                        // to its parent, so both modes yield the same subtree.
                        inserirNoPaciente(invoke, noEquipeVinculada);

                        if (!invoke)
                        {
                            noEquipe.Nodes.Add(noEquipeVinculada);
                        }
                        else
                        {
                            // In invoke mode, parent and child travel as a two-element list,
                            // [parent, child], which addSubNodeGenerico receives as one argument.
                            List<object> nodesToBeAdded = new List<object>();
                            nodesToBeAdded.Add(noEquipe);
                            nodesToBeAdded.Add(noEquipeVinculada);
                            frm.Invoke(new Action<List<object>>(frm.addSubNodeGenerico), nodesToBeAdded);
                        }

                        // Devices are matched on the team's numeric id_equipe column, not on
                        // co_equipe, so the value is placed in the SQL without quotes.
                        string sqlDispositivosEquipeVinculada = "select * from mob_dispositivo where id_equipe = " + dtEquipesVinculadas.Rows[a]["id_equipe"].ToString();
                        DataTable dtDispositivosEquipeVinculada = ModuleConnect.ReadSQLCEDataTable(sqlDispositivosEquipeVinculada, ModuleConnect.LOCAL_DATABASE);
                        for (int b = 0; b < dtDispositivosEquipeVinculada.Rows.Count; b++)
                        {
                            TreeNode noDispositivo = new TreeNode();
                            // The device node keeps cnes_pai in Name and the serial in Text. The
                            // device delete in btnExcluirTree_Click reads both fields back.
                            noDispositivo.Name = dtDispositivosEquipeVinculada.Rows[b]["cnes_pai"].ToString();
                            noDispositivo.Text = dtDispositivosEquipeVinculada.Rows[b]["serial_equip"].ToString();
                            noDispositivo.Tag = "DEVICE";
                            noDispositivo.ImageIndex = 2;
                            // A device shows image 2 normally and switches to image 3 while it is
                            // the selected node.
                            noDispositivo.SelectedImageIndex = 3;

                            if (!invoke)
                            {
                                noEquipeVinculada.Nodes.Add(noDispositivo);
                            }
                            else
                            {
                                List<object> nodesToBeAdded = new List<object>();
                                nodesToBeAdded.Add(noEquipeVinculada);
                                nodesToBeAdded.Add(noDispositivo);
                                frm.Invoke(new Action<List<object>>(frm.addDeviceInTree), nodesToBeAdded);
                            }
                        }
                    }

                    // After the linked teams, the team's own devices are added, so they appear
                    // last among its children.
                    string sqlDispositivos = "select * from mob_dispositivo where id_equipe = " + dtEquipe.Rows[j]["id_equipe"].ToString();
                    DataTable dtDispositivos = ModuleConnect.ReadSQLCEDataTable(sqlDispositivos, ModuleConnect.LOCAL_DATABASE);

                    for (int b = 0; b < dtDispositivos.Rows.Count; b++)
                    {
                        TreeNode noDispositivo = new TreeNode();
                        noDispositivo.Name = dtDispositivos.Rows[b]["cnes_pai"].ToString();
                        noDispositivo.Text = dtDispositivos.Rows[b]["serial_equip"].ToString();
                        noDispositivo.Tag = "DEVICE";
                        noDispositivo.ImageIndex = 2;
                        noDispositivo.SelectedImageIndex = 3;

                        if (!invoke)
                        {
                            noEquipe.Nodes.Add(noDispositivo);
                        }
                        else
                        {
                            List<object> nodesToBeAdded = new List<object>();
                            nodesToBeAdded.Add(noEquipe);
                            nodesToBeAdded.Add(noDispositivo);
                            frm.Invoke(new Action<List<object>>(frm.addDeviceInTree), nodesToBeAdded);
                        }
                    }

                }
            }

            // Expands the whole tree once all nodes are in place. In invoke mode the root node is
            // handed to frm.expandNode.
            if (!invoke)
            {
                treeViewCNES.Nodes[0].ExpandAll();
            }
            else
            {
                frm.Invoke(new Action<TreeNode>(frm.expandNode), treeViewCNES.Nodes[0]);
            }

            // Runs after the rebuild, because it needs the finished tree to find and highlight the
            // connected device.
            procurarSerialAtivo();
        }

        /// <summary>
        /// Adds one child node per patient of the given team, but only when exibirPacientesArvore
        /// is set. Otherwise the team keeps no patient nodes.
        /// </summary>
        private void inserirNoPaciente(bool execInvoke, TreeNode noEquipe)
        {
            if (exibirPacientesArvore)
            {
                // The team node's Name is its co_equipe, which is matched against
                // info_paciente.id_equipe.
                string sqlPaciente = "select nome, cns from info_paciente where id_equipe = '" + escaparSql(noEquipe.Name) + "' order by nome";
                // This call uses the overload without ModuleConnect.LOCAL_DATABASE, unlike the
                // tree queries above.
                var dataPacientes = ModuleConnect.ReadSQLCEDataTable(sqlPaciente);

                for (int i = 0; i < dataPacientes.Rows.Count; i++)
                {
                    // Columns are read by position, so they follow the select list: 0 is nome and
                    // 1 is cns.
                    string nome = dataPacientes.Rows[i][0].ToString();
                    string cns = dataPacientes.Rows[i][1].ToString();

                    TreeNode noPaciente = new TreeNode();
                    noPaciente.Name = cns;
                    // For example, nome "abc" and cns "123" give the text "ABC - 123" and the Name
                    // "123". The delete handler later uses that Name as the key.
                    noPaciente.Text = nome.ToUpper() + " - " + cns;
                    noPaciente.Tag = "PACIENTE";
                    noPaciente.ImageIndex = 4;
                    noPaciente.SelectedImageIndex = 4;

                    if (!execInvoke)
                    {
                        noEquipe.Nodes.Add(noPaciente);
                    }
                    else
                    {
                        List<object> nodesToBeAdded = new List<object>();
                        nodesToBeAdded.Add(noEquipe);
                        nodesToBeAdded.Add(noPaciente);
                        frm.Invoke(new Action<List<object>>(frm.addSubNodeGenerico), nodesToBeAdded);
                    }
                }
            }
        }

        /// <summary>
        /// Loads a patient by CNS into a new Paciente. If no row matches, it returns an empty
        /// object rather than null, and only the first row is used when several match.
        /// </summary>
        public Paciente recuperarPacientePorCNS(string cns)
        {
            string sqlPaciente = "select * from info_paciente where cns = '" + escaparSql(cns) + "'";
            DataTable dtPaciente = ModuleConnect.ReadSQLCEDataTable(sqlPaciente);
            Paciente p = new Paciente();
            if (dtPaciente.Rows.Count > 0)
            {
                DataRow row = dtPaciente.Rows[0];
                p.cns = row["cns"].ToString();
                p.nome = row["nome"].ToString();
                p.data_nascimento = row["data_nascimento"].ToString();
                p.nacionalidade = row["nacionalidade"].ToString();
                p.raca = row["raca_cor"].ToString();
                p.etnia = row["etnia"].ToString();
                p.nome_mae = row["nome_mae"].ToString();
                p.nome_responsavel = row["nome_responsavel"].ToString();
                p.municipio = row["municipio_residencia"].ToString();
                p.uf = row["uf"].ToString();
                p.codIBGE = row["cd_ibge_municipio"].ToString();
                p.cep = row["cep"].ToString();
                p.endereco = row["endereco"].ToString();
                p.complemento = row["complemento"].ToString();
                p.tel_celular = row["tel_celular"].ToString();
                p.tel_contato = row["tel_contato"].ToString();
                // Maps "M" to "Masculino" and "F" to "Feminino". Any other value, including an
                // empty one, is stored unchanged.
                string sexo = row["sexo"].ToString();
                if (sexo == "M")
                {
                    sexo = "Masculino";
                }
                else if(sexo == "F")
                {
                    sexo = "Feminino";
                }
                p.sexo = sexo;
                p.prontuario = row["nu_prontuario"].ToString();
                p.cnes = row["cnes"].ToString();
                p.coEquipe = row["id_equipe"].ToString();
            }

            return p;
        }

        /// <summary>
        /// Returns an Estabelecimento filled from the first mob_cnes row with that code, or an
        /// unfilled object when none exists.
        /// </summary>
        public Forms.Estabelecimento recuperarEstabelecimento(string cnes)
        {
            string sqlEstabelecimento = "select * from mob_cnes where num_cnes = '" + escaparSql(cnes) + "'";
            DataTable dtEstabelecimento = ModuleConnect.ReadSQLCEDataTable(sqlEstabelecimento, ModuleConnect.LOCAL_DATABASE);
            Forms.Estabelecimento e = new Forms.Estabelecimento();
            if (dtEstabelecimento.Rows.Count > 0)
            {
                DataRow row = dtEstabelecimento.Rows[0];
                // long.Parse throws if the id column is empty or not an integer. codigo is taken
                // from the argument, not from the row.
                e.id = long.Parse(row["id"].ToString());
                e.codigo = cnes;
                e.coIbge = row["co_ibge"].ToString();
                e.descricao = row["descricao_cnes"].ToString();
                e.uf = row["uf"].ToString();
            }
            return e;
        }
        /// <summary>
        /// Same pattern as recuperarEstabelecimento: first matching team row or an unfilled Equipe,
        /// with long.Parse throwing on a non-integer id_equipe.
        /// </summary>
        public Forms.Equipe recuperarEquipe (string coEquipe)
        {
            string sqlEquipe = "select * from mob_equipe where co_equipe = '" + escaparSql(coEquipe) + "'";
            DataTable dtEquipe = ModuleConnect.ReadSQLCEDataTable(sqlEquipe, ModuleConnect.LOCAL_DATABASE);
            Forms.Equipe e = new Forms.Equipe();
            if(dtEquipe.Rows.Count > 0)
            {
                DataRow row = dtEquipe.Rows[0];
                e.coEquipe = coEquipe;
                e.cnesPai = row["cnes_pai"].ToString();
                e.nomeEquipe = row["nome_equipe"].ToString();
                e.tipoEquipe = row["tipo_equipe"].ToString();
                e.idEquipe = long.Parse(row["id_equipe"].ToString());
            }
            return e;
        }

        /// <summary>
        /// Opens the new-device form for the selected team. For any node whose Tag lacks "EQUIPE",
        /// or a team with no row in mob_equipe, it does nothing.
        /// </summary>
        private void btnNovoDispositivo_Click(object sender, EventArgs e)
        {
            if (treeViewCNES.SelectedNode == null)
            {
                MessageBox.Show("É preciso selecionar uma equipe", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string tag = treeViewCNES.SelectedNode.Tag.ToString();
            // Contains is used because team tags carry the type after "EQUIPE", for example
            // "EQUIPE EMAP".
            if (tag.Contains("EQUIPE"))
            {
                string codEquipe = treeViewCNES.SelectedNode.Name.ToString();
                string sql = "select cnes_pai from mob_equipe where co_equipe = '" + escaparSql(codEquipe) + "'";
                DataTable result = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);

                if (result.Rows.Count > 0)
                {
                    string codCNES= result.Rows[0][0].ToString();
                    // The form receives buscarArvore and unblockBtnRecarregar as delegates,
                    // together with the establishment code looked up for the team.
                    frmNovoDispositivo = new Forms.FormNovoDispositivo(buscarArvore, unblockBtnRecarregar,codCNES, codEquipe);
                    frmNovoDispositivo.BringToFront();
                    frmNovoDispositivo.Show();
                }
            }
        }

        /// <summary>
        /// When a device serial is set as active, this checks it exists in mob_dispositivo and
        /// either highlights it in the tree or tells the user to register it.
        /// </summary>
        public void procurarSerialAtivo()
        {
            if (SERIAL_DEVICE_ATIVO != null)
            {
                string sql = "SELECT serial_equip FROM mob_dispositivo WHERE serial_equip = '" + escaparSql(SERIAL_DEVICE_ATIVO) + "'";
                DataTable result = new DataTable();
                result = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);
                if (result.Rows.Count > 0)
                {
                    TreeNodeCollection nodes = treeViewCNES.Nodes;
                    searchTreeNode(nodes, SERIAL_DEVICE_ATIVO);
                }
                else
                {
                    showMessage("Dispositivo conectado não cadastrado no RAAS-AD Mobile, clique em novo disposito para cadastrar.");
                }

                // The link buttons are unlocked whenever an active serial exists, registered or
                // not. The device buttons below are unlocked on every call.
                unblockBtnsVincular();
            }

            unblockBtnsDispositivos(); 
        }

        public void showMessage(String message)
        {
            // Passing this as owner keeps the message box tied to the main form.
            MessageBox.Show(this, message);
        }

        /// <summary>
        /// Target of the marshalled call in searchTreeNode: it selects the node, paints it yellow
        /// and forces a repaint with Update.
        /// </summary>
        private void changeBackgroundTreeColor(TreeNode selectedNode)
        {
            treeViewCNES.SelectedNode = selectedNode;
            treeViewCNES.SelectedNode.BackColor = Color.Yellow;
            this.Update();
        }

        /// <summary>
        /// Depth-first search that selects and paints yellow every node whose Text contains value.
        /// Any exception from the walk is swallowed by the outer catch.
        /// </summary>
        private void searchTreeNode(TreeNodeCollection nodes, String value)
        {
            try
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    // This is a case-sensitive substring test, so serial "12" also matches a node
                    // whose text is "A123", and patient texts that contain the digits can match
                    // too.
                    if (nodes[i].Text.Contains(value))
                    {
                        try
                        {
                            treeViewCNES.SelectedNode = nodes[i];
                            treeViewCNES.SelectedNode.BackColor = Color.Yellow;
                            // The break stops this level only. The children of the matched node
                            // are skipped, but outer levels keep scanning, so several nodes can
                            // end up highlighted.
                            break;
                        }
                        catch (Exception)
                        {
                            // If setting the selection directly fails, the same change is retried
                            // through frm.Invoke on changeBackgroundTreeColor.
                            frm.Invoke(new Action<TreeNode>(frm.changeBackgroundTreeColor), nodes[i]);
                            break;
                        }
                    }
                    // Recurses into each non-matching node's children before moving on to its next
                    // sibling.
                    searchTreeNode(nodes[i].Nodes, value);
                }
            }
            catch
            {

            }
        }

        private void treeViewCNES_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Each change of selection reloads the user list for the newly selected node.
            buscarSelectedUsers();
        }

        /// <summary>
        /// Opens the new-team form under an establishment or under an EMAP team. Any other
        /// selection gets a warning message.
        /// </summary>
        private void btnNovaEquipe_Click(object sender, EventArgs e)
        {
            if(treeViewCNES.SelectedNode == null)
            {
                MessageBox.Show("É necessário selecionar elemento na árvore", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (treeViewCNES.SelectedNode.Tag != null)
            {
                // Only these two exact tags are accepted. Other team types, devices, patients and
                // the root are rejected.
                if (treeViewCNES.SelectedNode.Tag.ToString() == "CNES" || treeViewCNES.SelectedNode.Tag.ToString() == "EQUIPE EMAP")
                {
                    string codCNES = "";
                    string codEquipe = treeViewCNES.SelectedNode.Name.ToString();
                    string codEquipePai = "";

                    if (treeViewCNES.SelectedNode.Tag.ToString() == "EQUIPE EMAP")
                    {
                        string sqlGetCnes = "SELECT cnes_pai FROM mob_equipe WHERE co_equipe = '" + escaparSql(codEquipe) + "'";
                        DataTable dtGetCnes = new DataTable();
                        dtGetCnes = ModuleConnect.ReadSQLCEDataTable(sqlGetCnes, ModuleConnect.LOCAL_DATABASE);

                        if (dtGetCnes.Rows.Count > 0)
                        {
                            codCNES = dtGetCnes.Rows[0][0].ToString();
                            // For an EMAP parent, the new team's establishment is the parent's
                            // cnes_pai and its coEquipe is the parent's code. If the lookup finds
                            // no row, both stay empty.
                            codEquipePai = codEquipe;
                        }
                    }
                    else
                    {
                        // On an establishment node, Name holds num_cnes, so it is used as the
                        // establishment code directly, and coEquipe stays empty.
                        codCNES = codEquipe;
                    }

                    frmNovaEquipe = new Forms.FormNovaEquipe(buscarArvore);
                    frmNovaEquipe.cnesPai = codCNES;
                    frmNovaEquipe.coEquipe = codEquipePai;
                    frmNovaEquipe.BringToFront();
                    frmNovaEquipe.Show();
                }
                else
                {
                    MessageBox.Show("Selecione um CNES ou uma equipe EMAP para adicionar uma nova equipe.");
                }
            }
            else
            {
                MessageBox.Show("Selecione um CNES ou uma equipe EMAP para adicionar uma nova equipe.");
            }
        }

        private void btnNovoCNES_Click(object sender, EventArgs e)
        {
            // Both reload routines are passed to the form as delegates.
            frmNovoCNES = new Forms.FormNovoCNES(buscarArvore, buscarPacientesCadastrados);
            frmNovoCNES.BringToFront();
            frmNovoCNES.Show();
        }

        /// <summary>
        /// After confirmation, deletes the selected tree item according to its Tag. Each delete run
        /// through excluirTreeNode rebuilds the whole tree, so an establishment delete rebuilds it
        /// four times.
        /// </summary>
        private void btnExcluirTree_Click(object sender, EventArgs e)
        {
            string queryDelete = null;

            if (treeViewCNES.SelectedNode == null)
            {
                MessageBox.Show("É necessário selecionar o elemento a ser excluído", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (treeViewCNES.SelectedNode.Tag == null)
            {
                MessageBox.Show("Selecione um item para exclusão");
                return;
            }

            // Nothing is deleted unless the user answers Yes. The root ("GERAL") matches no
            // branch, so confirming on it does nothing.
            if (MessageBox.Show(this, "Deseja realmente remover o componente?", "Remoção de componentes", 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                if (treeViewCNES.SelectedNode.Tag.ToString() == "CNES")
                {
                    // The code is read once, before the first delete, because each excluirTreeNode
                    // call rebuilds the tree and can change the selected node.
                    string codCNES = escaparSql(treeViewCNES.SelectedNode.Name.ToString());
                    queryDelete = "DELETE FROM mob_cnes WHERE num_cnes = '" + codCNES + "'";
                    // Removes the establishment, then its teams, devices and link rows, all
                    // matched by cnes_pai.
                    excluirTreeNode(queryDelete);

                    queryDelete = "DELETE FROM mob_equipe WHERE cnes_pai = '" + codCNES + "'";
                    excluirTreeNode(queryDelete);

                    queryDelete = "DELETE FROM mob_dispositivo WHERE cnes_pai = '" + codCNES + "'";
                    excluirTreeNode(queryDelete);

                    queryDelete = "DELETE FROM mob_emad_emap WHERE cnes_pai = '" + codCNES + "'";
                    excluirTreeNode(queryDelete);
                }
                else if (treeViewCNES.SelectedNode.Tag.ToString().Contains("EQUIPE"))
                {
                    string codEquipe = treeViewCNES.SelectedNode.Name.ToString();
                    // Deletion of a team and everything linked below it is handled by
                    // apagarEquipe.
                    apagarEquipe(codEquipe);
                }
                else if (treeViewCNES.SelectedNode.Tag.ToString() == "DEVICE")
                {
                    // A device node keeps the serial in Text and cnes_pai in Name. Both are read
                    // before the first rebuild, so the second delete still uses the original
                    // serial.
                    string serialEquip = escaparSql(treeViewCNES.SelectedNode.Text.ToString());

                    queryDelete = "DELETE FROM mob_dispositivo WHERE serial_equip = '" + serialEquip + "'" + " AND cnes_pai = '" + escaparSql(treeViewCNES.SelectedNode.Name.ToString()) + "'";
                    excluirTreeNode(queryDelete);

                    // Removes every user link for that serial, then reloads the mobile users grid.
                    queryDelete = "DELETE FROM usuario_mobile_vinculado WHERE serial_equip = '" + serialEquip + "'";
                    excluirTreeNode(queryDelete);

                    buscarMobileUsers();
                }
                else if (treeViewCNES.SelectedNode.Tag.ToString() == "PACIENTE")
                {
                    string cns = treeViewCNES.SelectedNode.Name.ToString();
                    // Patient nodes hold the CNS in Name. The tree is rebuilt here because this
                    // path does not go through excluirTreeNode.
                    deletePacientePorCns(cns);
                    buscarArvore();
                }
            }
            
        }

        /// <summary>
        /// Deletes a team, its devices and, recursively, every team linked under it through
        /// mob_emad_emap. Each delete also rebuilds the tree.
        /// </summary>
        public void apagarEquipe(string codEquipe)
        {
            string queryDelete = "DELETE FROM mob_equipe WHERE co_equipe = '" + escaparSql(codEquipe) + "'";
            excluirTreeNode(queryDelete);

            queryDelete = "DELETE FROM mob_dispositivo WHERE co_equipe = '" + escaparSql(codEquipe) + "'";
            excluirTreeNode(queryDelete);

            // Linked children are read before the link rows are deleted, because those rows are
            // the only record of which teams hang under this one.
            string sqlGetChilds = "select id_equipe_emad from mob_emad_emap where id_equipe_emap = '" + escaparSql(codEquipe) + "'";
            DataTable dtGetChilds = ModuleConnect.ReadSQLCEDataTable(sqlGetChilds, ModuleConnect.LOCAL_DATABASE);
            for(int i = 0; i < dtGetChilds.Rows.Count; i++)
            {
                apagarEquipe(dtGetChilds.Rows[i][0].ToString());
            }

            // Deletes every link row where this team is on either side, including the link to its
            // own parent.
            queryDelete = "delete from mob_emad_emap where id_equipe_emap = '" + escaparSql(codEquipe) + "' or id_equipe_emad = '" + escaparSql(codEquipe) + "'";
            excluirTreeNode(queryDelete);
        }

        /// <summary>
        /// Runs the delete on the local database, then rebuilds the tree so it matches the tables.
        /// </summary>
        private void excluirTreeNode(String querySQL)
        {
            ModuleConnect.DeleteSQLCE(querySQL, ModuleConnect.LOCAL_DATABASE);
            buscarArvore();
        }

        private void btnVincularUsuario_Click(object sender, EventArgs e)
        {
            frmVincularUsuario = new Forms.FormVincularUsuario(buscarSelectedUsers);
            frmVincularUsuario.BringToFront();
            // The selected node's Text is passed as the device serial, which matches only for
            // DEVICE nodes, whose text is the serial.
            frmVincularUsuario.serial_equipamento = treeViewCNES.SelectedNode.Text.ToString();
            frmVincularUsuario.Show();
        }

        /// <summary>
        /// Removes the link between the user selected in listaMobileUsersSelect and the device
        /// selected in the tree, then reloads that list.
        /// </summary>
        private void btnRemoverVinculo_Click(object sender, EventArgs e)
        {
            int selectedRowID = 0;
            

            if (listaMobileUsersSelect.SelectedRows.Count > 0)
            {
                DataGridViewRow vincularMobile = listaMobileUsersSelect.SelectedRows[0];
                // The first cell is taken as the user id. Convert.ToInt32 throws if it does not
                // hold an integer, so only an integer reaches the SQL.
                selectedRowID = Convert.ToInt32(vincularMobile.Cells[0].Value.ToString());
                
                // The id is placed in the SQL text, while the serial goes through the
                // @serial_equip parameter, filled from the dictionary entry "serial_equip".
                string queryUsuarioVinculado = "DELETE FROM usuario_mobile_vinculado WHERE id_user_mobile = " + selectedRowID + " AND serial_equip = @serial_equip";
                Dictionary<string, object> vinculo = new Dictionary<string, object>();
                vinculo.Add("serial_equip", treeViewCNES.SelectedNode.Text);
                ModuleConnect.ExecuteNonQuerySQLCE("usuario_mobile_vinculado", queryUsuarioVinculado, vinculo, ModuleConnect.LOCAL_DATABASE, false);

                buscarSelectedUsers();

            }
            else
            {
                MessageBox.Show("É necessário selecionar uma linha");
            }
        }

        public void buscarAdminUsers() {

            string sql = null;
            sql = "SELECT * FROM usuario_local";
            // Binds every row of usuario_local to the admin grid. Callers invoke this after each
            // change to refresh it.
            listaUsuariosAdmin.DataSource = ModuleConnect.ReadSQLCEDataTable(sql, ModuleConnect.LOCAL_DATABASE);
 
        }

        private void btnUserAdminNovo_Click(object sender, EventArgs e)
        {
            frmUserAdmin = new Forms.FormUserAdmin(buscarAdminUsers);

            // tipoForm true opens the admin user form in create mode. The edit handler sets it
            // false.
            frmUserAdmin.tipoForm = true;

            frmUserAdmin.BringToFront();
            frmUserAdmin.Show();
        }

        private void btnUserAdminEdit_Click(object sender, EventArgs e)
        {
            currentRow = new DataGridViewRow();
            // This expects a selected row, since SelectedRows[0] throws when the grid has no
            // selection.
            currentRow = listaUsuariosAdmin.SelectedRows[0];

            frmUserAdmin = new Forms.FormUserAdmin(buscarAdminUsers);

            frmUserAdmin.tipoForm = false;
            // The first five grid cells are copied in column order into editForm[0] to
            // editForm[4].
            frmUserAdmin.editForm[0] = currentRow.Cells[0].Value.ToString();
            frmUserAdmin.editForm[1] = currentRow.Cells[1].Value.ToString();
            frmUserAdmin.editForm[2] = currentRow.Cells[2].Value.ToString();
            frmUserAdmin.editForm[3] = currentRow.Cells[3].Value.ToString();
            frmUserAdmin.editForm[4] = currentRow.Cells[4].Value.ToString();

            frmUserAdmin.BringToFront();
            frmUserAdmin.Show();
        }

        private void btnUserAdminExcluir_Click(object sender, EventArgs e)
        {
            if (listaUsuariosAdmin.SelectedRows.Count >= 1)
            {
                string sql = null;
                int selectedRowID = 0;
                DataGridViewRow adminMobile = listaUsuariosAdmin.SelectedRows[0];
                // The first cell is the usuario_local id. It is converted to an integer before it
                // is placed in the delete.
                selectedRowID = Convert.ToInt32(adminMobile.Cells[0].Value.ToString());
                sql = "DELETE FROM usuario_local WHERE id=" + selectedRowID;
                ModuleConnect.DeleteSQLCE(sql, ModuleConnect.LOCAL_DATABASE);
                buscarAdminUsers();
            }
            else
            {
                MessageBox.Show("Não existe nenhum usuário para excluir.");
            }
        }

        /// <summary>
        /// Deletes the selected mobile user, reloads the list, then deletes that user's
        /// user_container rows. Both deletes use the overload without LOCAL_DATABASE.
        /// </summary>
        private void btnRemoverUser_Click(object sender, EventArgs e)
        {
            if (listaMobileUsersSelect.SelectedRows.Count < 1)
            {
                MessageBox.Show("É necessário selecionar uma linha");
                return;
            }
            int selectedRowID = 0;
            DataGridViewRow adminMobile = listaMobileUsersSelect.SelectedRows[0];
            selectedRowID = Convert.ToInt32(adminMobile.Cells[0].Value.ToString());
            string sql = "DELETE FROM usuario WHERE id=" + selectedRowID;
            ModuleConnect.DeleteSQLCE(sql);
            buscarSelectedUsers();
            
            // The id is kept in selectedRowID, so this second delete still targets the same user
            // after the list reload.
            string sqlContainer = "DELETE FROM user_container WHERE id_usuario = " + selectedRowID;
            ModuleConnect.DeleteSQLCE(sqlContainer);
            
        }

        /// <summary>
        /// Copies the selected mobile user's login and password into usuario, stamped with
        /// getDateMobile, then links the new user to a container.
        /// </summary>
        private void btnSelecionar_Click(object sender, EventArgs e)
        {
            string sql = null;
            string[] selectedRow = new string[6];

            if (listaMobileUsers.SelectedRows.Count > 0)
            {
                currentRow = new DataGridViewRow();
                currentRow = listaMobileUsers.SelectedRows[0];

                // Only positions 3 (login) and 4 (password) of the array are used, matching the
                // grid's cell indexes.
                selectedRow[3] = currentRow.Cells[3].Value.ToString();
                selectedRow[4] = currentRow.Cells[4].Value.ToString();

                string sqlMobileDate = getDateMobile();

                // The login is upper-cased before the insert, and atualizarUsuarioMobile looks it
                // up in the same upper-cased form.
                selectedRow[3] = selectedRow[3].ToUpper();
                sql = "INSERT INTO usuario(login,senha,dh_atualizacao) VALUES ('" +
                    escaparSql(selectedRow[3]) + "','" + escaparSql(selectedRow[4]) + "','" + escaparSql(sqlMobileDate) + "')";
                ModuleConnect.InsertOrUpdateSQLCE(sql);
                buscarSelectedUsers();
                atualizarUsuarioMobile(selectedRow[3]);
            }
            else
            {
                MessageBox.Show("Selecione um item na lista.");
            }
        }

        /// <summary>
        /// Finds the usuario row for the login and inserts a user_container row linking its id to
        /// container 1. When several rows share the login, the first one is used.
        /// </summary>
        private void atualizarUsuarioMobile(string selectedLogin)
        {
            string sql = "SELECT * FROM usuario WHERE login = '" + escaparSql(selectedLogin) + "'";
            DataTable result = new DataTable();
            result = ModuleConnect.ReadSQLCEDataTable(sql);
            int userId = 0;
            if (result != null)
            {
                // A null result skips the insert, but an empty table still reaches Rows[0], which
                // throws.
                userId = Convert.ToInt32(result.Rows[0]["id"].ToString());
                string sqlContainer = "INSERT INTO user_container(id_usuario,id_container) VALUES(" + userId + ",1)";
                ModuleConnect.InsertOrUpdateSQLCE(sqlContainer);
            }
        }

        private void btnNovoUserMob_Click(object sender, EventArgs e)
        {
            frmUserMobile = new Forms.FormUserMobile(buscarMobileUsers);

            // Opens the mobile user form in create mode, with buscarMobileUsers as the reload
            // callback.
            frmUserMobile.tipoForm = true;
            frmUserMobile.BringToFront();
            frmUserMobile.Show();
        }

        private void btnEditUserMob_Click(object sender, EventArgs e)
        {
            currentRow = new DataGridViewRow();
            // This expects a selected row in listaMobileUsers, since SelectedRows[0] throws
            // without one.
            currentRow = listaMobileUsers.SelectedRows[0];

            frmUserMobile = new Forms.FormUserMobile(buscarMobileUsers);

            frmUserMobile.tipoForm = false;
            // The first seven grid cells are copied in column order into editForm[0] to
            // editForm[6].
            frmUserMobile.editForm[0] = currentRow.Cells[0].Value.ToString();
            frmUserMobile.editForm[1] = currentRow.Cells[1].Value.ToString();
            frmUserMobile.editForm[2] = currentRow.Cells[2].Value.ToString();
            frmUserMobile.editForm[3] = currentRow.Cells[3].Value.ToString();
            frmUserMobile.editForm[4] = currentRow.Cells[4].Value.ToString();
            frmUserMobile.editForm[5] = currentRow.Cells[5].Value.ToString();
            frmUserMobile.editForm[6] = currentRow.Cells[6].Value.ToString();

            if (frmUserMobile == null || frmUserMobile.IsDisposed)
            {
                frmUserMobile.BringToFront();
                frmUserMobile.Show();
            }
            else
            {
                frmUserMobile.Show();
            }
        }

        private void textFiltroPacientes_TextChanged(object sender, EventArgs e)
        {
            // Re-runs the patient search on every change of the filter text, passing the current
            // text as the filter.
            buscarPacientesCadastrados(textFiltroPacientes.Text);
        }
    }
}
