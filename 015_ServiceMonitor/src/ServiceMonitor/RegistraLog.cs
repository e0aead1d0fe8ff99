/*
 * Appends formatted entries to a daily text file in a Logs folder beside the executing assembly.
 * Log builds the path, creates the folder and file when missing, and hands an open writer to
 * AppendLog, which writes the entry after a prefix from GetLogTypeString. Any failure makes Log
 * return false instead of throwing, so a logging error does not escape into the callers' catch
 * blocks.
 */
namespace ServiceMonitor
{
    using ServiceMonitor.Model.Log;
    using System;
    using System.Configuration;
    using System.IO;
    using System.Reflection;

    public static class RegistraLog
    {
        #region props

        private static string caminhoExe = string.Empty;

        #endregion props

        public static bool Log(LogRequest request)
        {
            var result = false;
            try
            {
                caminhoExe = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                CreateDirectoryByName(caminhoExe, "Logs");

                // Joins the NameFileLogMonitor app setting with the UTC day, month and year, day
                // and month padded to two digits: "Monitor" on UTC day 5 of month 3 gives
                // Logs\Monitor_05_03_<year>.txt. Entries carry local time, so near midnight an
                // entry can land in a file whose date differs from its timestamp.
                string caminhoArquivoTxt = Path.Combine(caminhoExe, $"Logs\\{ConfigurationManager.AppSettings.Get("NameFileLogMonitor")}_{string.Format("{0}_{1}_{2}", DateTime.UtcNow.Day < 10 ? ("0" + DateTime.UtcNow.Day.ToString()) : DateTime.UtcNow.Day.ToString(), DateTime.UtcNow.Month < 10 ? ("0" + DateTime.UtcNow.Month.ToString()) : DateTime.UtcNow.Month.ToString(), DateTime.UtcNow.Year)}.txt");

                if (!File.Exists(caminhoArquivoTxt))
                {
                    File.Create(caminhoArquivoTxt).Close();
                }

                // Disposing the writer flushes the entry before result is set to true.
                using (StreamWriter txtWriter = File.AppendText(caminhoArquivoTxt))
                {
                    AppendLog(request, txtWriter);
                }
                result = true;
            }
            catch (Exception)
            {
                // Every failure, from path lookup to writing, ends here as false.
                return false;
            }

            return result;
        }

        /// <summary>
        /// Writes one entry: the type prefix, local time and long date, then lines for Empresa and
        /// Revenda, method and message, closed by a dashed separator; exceptions propagate to Log.
        /// </summary>
        private static void AppendLog(LogRequest request, TextWriter txtWriter)
        {
            try
            {
                txtWriter.Write(GetLogTypeString(request.type));

                txtWriter.WriteLine(DateTime.Now.ToLongTimeString() + " " + DateTime.Now.ToLongDateString());
                txtWriter.WriteLine("  :");
                txtWriter.WriteLine($"  Empresa:{request.Empresa} Revenda:{request.Revenda}");
                txtWriter.WriteLine("  Método:" + request.Method);
                txtWriter.WriteLine("  Mensagem:" + request.strMensagem);
                txtWriter.WriteLine("------------------------------------");
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Método responsável por retornar em forma de string o tipo do Log
        /// que será salvo no arquivo
        /// </summary>
        /// <param name="type">Tipo do Log</param>
        private static string GetLogTypeString(Enum.LogType type)
        {
            string logTypeString = string.Empty;
            // Each prefix starts with a line break, leaving a blank line after the previous
            // separator; a type not listed gets an empty prefix and no break.
            switch (type)
            {
                case Enum.LogType.None:
                    logTypeString = "\r\nLog Entrada : ";
                    break;

                case Enum.LogType.Info:
                    logTypeString = "\r\nLog Informação Entrada : ";
                    break;

                case Enum.LogType.Error:
                    logTypeString = "\r\nLog Erro Entrada : ";
                    break;

                case Enum.LogType.Warning:
                    logTypeString = "\r\nLog Alerta Entrada : ";
                    break;
            }

            return logTypeString;
        }

        /// <summary>
        /// Returns true only when it created the folder; Log ignores the result.
        /// </summary>
        private static bool CreateDirectoryByName(string path, string name)
        {
            var result = false;
            var caminho = Path.Combine(path, name);

            //Criação de Diretório se não existente.
            if (!Directory.Exists(caminho))
            {
                Directory.CreateDirectory(caminho);
                result = true;
            }
            return result;
        }
    }
}
