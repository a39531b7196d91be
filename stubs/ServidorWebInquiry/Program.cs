/*
 * Stand-in for the web server "inquiry" that the field program (001_RASADMob) asks through
 * WebServiceFetcher: a user's authentication, the containers (forms) that a user may fill in, and a
 * container's whole definition. It answers from its data folder (dados/usuarios.xml and
 * dados/containeres/{id}.xml) and listens on loopback only.
 * Start: mono ServidorWebInquiry.exe [porta, 8090] [pasta de dados, ./dados]
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace ServidorWebInquiry
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string porta = args.Length > 0 ? args[0] : "8090";
            string dados = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dados");
            HttpListener servidor = new HttpListener();
            servidor.Prefixes.Add("http://127.0.0.1:" + porta + "/");
            servidor.Start();
            Console.WriteLine("Servidor web inquiry em http://127.0.0.1:" + porta + "/ (dados em " + dados + ")");
            while (true)
            {
                HttpListenerContext contexto = servidor.GetContext();
                string[] partes = contexto.Request.RawUrl.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
                XElement resposta = partes.Length == 3 || partes.Length == 4 ? responder(dados, partes) : null;
                byte[] corpo = Encoding.UTF8.GetBytes(resposta == null ? "" : resposta.ToString(SaveOptions.DisableFormatting));
                contexto.Response.StatusCode = resposta == null ? 404 : 200;
                contexto.Response.ContentType = "text/xml; charset=utf-8";
                contexto.Response.OutputStream.Write(corpo, 0, corpo.Length);
                contexto.Response.Close();
            }
        }

        private static XElement responder(string dados, string[] partes)
        {
            XElement[] usuarios = XElement.Load(Path.Combine(dados, "usuarios.xml")).Elements("usuario").ToArray();
            switch (partes[0] + "/" + partes[1])
            {
                case "instanciaService/autenticarUsuario":
                    XElement usuario = usuarios.FirstOrDefault(u => partes.Length == 4 && string.Equals((string)u.Attribute("login"), partes[2], StringComparison.OrdinalIgnoreCase) && (string)u.Attribute("senha") == partes[3]);
                    if (usuario == null)
                    {
                        return retorno("info_usuario", 1, "Usuário / Senha inválidos!");
                    }
                    return retorno("info_usuario", 0, "Usuário autenticado com sucesso!", new XElement("usuario", usuario.Attributes().Where(a => a.Name != "containeres"), usuario.Elements()));
                case "containerService/todosPorUserId":
                    usuario = usuarios.FirstOrDefault(u => (string)u.Attribute("id") == partes[2]);
                    if (usuario == null)
                    {
                        return retorno("info_container", 1, "Usuário inexistente");
                    }
                    XElement[] containeres = ((string)usuario.Attribute("containeres") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(id => container(dados, id)).Where(c => c != null).ToArray();
                    return retorno("info_container", 0, "Questionários recuperados", new XElement("containeres", containeres.Select(c => new XElement("container", c.Attributes(), c.Elements("descricao")))));
                case "containerService/containerIdMaterializado":
                    XElement detalhado = container(dados, partes[2]);
                    return detalhado == null ? retorno("info_container", 1, "Container inexistente") : retorno("info_container", 0, "Container recuperado", detalhado);
            }
            return null;
        }

        private static XElement container(string dados, string id)
        {
            string arquivo = Path.Combine(dados, "containeres", Path.GetFileName(id) + ".xml");
            return File.Exists(arquivo) ? XElement.Load(arquivo) : null;
        }

        private static XElement retorno(string elemento, int codigo, string mensagem, params object[] conteudo)
        {
            return new XElement(elemento, new XAttribute("codigo", codigo), new XAttribute("mensagem", mensagem), conteudo);
        }
    }
}
