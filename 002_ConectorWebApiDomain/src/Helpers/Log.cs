/*
 * Appends plain-text log entries to one file per configured name and UTC day, in a Logs folder
 * beside the executing assembly. CreateLogger is the entry point: when the config enables logging,
 * it turns an optional exception into a LogErrorModel and passes Logger a LogModel built from the
 * scheduler's Empresa and Revenda. Logger resolves the folder, makes sure the folder and the daily
 * file exist, and opens an appending writer. It then picks AppendLogError or AppendLog, and both
 * start the entry with the type label from GetLogTypeString. Exceptions raised while writing stop
 * in Logger, which returns false instead of passing them on.
 */
using System;
using System.IO;
using System.Reflection;
using ConectorWebApi.Entity.Enum;
using ConectorWebApi.Entity.Model;
using ConectorWebApi.Entity.Model.Log;

namespace ConectorWebApi.Domain.Helpers
{
    public static class Log
    {
        #region Variáveis
        /// <summary>
        /// Shared by all calls. Logger overwrites it with the assembly directory before each write,
        /// so its empty start value is never used to build a path.
        /// </summary>
        private static String caminhoExe = String.Empty;
        #endregion

        #region Métodos Privados
        /// <summary>
        /// Returns true once the entry has been appended. Any exception from the folder, file or
        /// writer work is caught and becomes false.
        /// </summary>
        private static bool Logger(LogModel log, Logging logConfig, LogErrorModel error = null)
        {
            try
            {
                caminhoExe = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                CreateDirectoryByName(caminhoExe, "Logs");
                // Zero-pads the UTC day and month and joins the parts with underscores, so day 5
                // of month 3 gives "05_03_" followed by the year.
                string _DateLog = (DateTime.UtcNow.Day < 10 ? "0" + DateTime.UtcNow.Day.ToString() : DateTime.UtcNow.Day.ToString()) +
                                  "_" +
                                  (DateTime.UtcNow.Month < 10 ? "0" + DateTime.UtcNow.Month.ToString() : DateTime.UtcNow.Month.ToString()) +
                                  "_" +
                                  DateTime.UtcNow.Year;

                // Joins the configured NameFileLogMonitor with that date, so each UTC day starts a
                // new file for each configured name.
                string fileName = Path.Combine(caminhoExe, string.Format("Logs/{0}_{1}.txt", logConfig.NameFileLogMonitor, _DateLog));
                if (!File.Exists(fileName))
                {
                    // File.Create returns an open stream, and closing it at once frees the handle
                    // before AppendText opens the file again.
                    File.Create(fileName).Close();
                }

                using (StreamWriter txtWriter = File.AppendText(fileName))
                {
                    if (error != null)
                        AppendLogError(log, txtWriter, error);
                    else
                        AppendLog(log, txtWriter);
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes nothing when EnabledLog is false. Only Empresa and Revenda are taken from the
        /// scheduler, and _message defaults to an empty string.
        /// </summary>
        public static void CreateLogger(SchedulersMonitor Scheduler, String _method, LogType _logtype, Logging logConfig, Exception ex = null, String _message = "")
        {
            if (logConfig.EnabledLog)
            {
                LogErrorModel _log = null;
                if (ex != null)
                {
                    _log = CreateMessageException(ex);
                }
                Log.Logger(new LogModel { Empresa = Scheduler.Empresa, Revenda = Scheduler.Revenda, Method = _method, strMensagem = _message, type = _logtype }, logConfig, _log);
            }
        }

        private static LogErrorModel CreateMessageException(Exception ex)
        {
            // Keeps only the first inner exception, flattened into one string of its message and
            // stack trace with a leading space. The field is empty when there is no inner
            // exception.
            return new LogErrorModel()
            {
                StackTrace = ex.StackTrace,
                Message = ex.Message,
                Source = ex.Source,
                InnerException = ex.InnerException != null ? " " + ex.InnerException.Message + " - " + ex.InnerException.StackTrace : string.Empty
            };
        }

        private static void AppendLog(LogModel log, TextWriter txtWriter)
        {
            try
            {
                txtWriter.Write(GetLogTypeString(log.type));
                // The entry time is local while the file-name date is UTC, so near midnight the
                // two can name different days.
                txtWriter.WriteLine(DateTime.Now.ToLongTimeString() + " " + DateTime.Now.ToLongDateString());
                txtWriter.WriteLine("  :");
                txtWriter.WriteLine(string.Format("  Empresa: {0} Revenda: {1}", log.Empresa, log.Revenda));
                txtWriter.WriteLine("  Método: " + log.Method);
                txtWriter.WriteLine("  Mensagem: " + log.strMensagem);
                txtWriter.WriteLine("------------------------------------");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private static void AppendLogError(LogModel log, TextWriter txtWriter, LogErrorModel error = null)
        {
            try
            {
                txtWriter.Write(GetLogTypeString(log.type));
                txtWriter.WriteLine(DateTime.Now.ToLongTimeString() + " " + DateTime.Now.ToLongDateString());
                txtWriter.WriteLine("  :");
                txtWriter.WriteLine(string.Format("  Empresa: {0} Revenda: {1}", log.Empresa, log.Revenda));
                txtWriter.WriteLine("  Método: " + log.Method);
                txtWriter.WriteLine("  Mensagem: " + log.strMensagem);
                // After the same header lines as AppendLog, the exception fields are written
                // between a start marker line and an end marker line.
                txtWriter.WriteLine("##################### INICIAL ERROR ###########################");
                txtWriter.WriteLine("              StackTrace: " + error.StackTrace);
                txtWriter.WriteLine("              Source: " + error.Source);
                txtWriter.WriteLine("              Message: " + error.Message);
                txtWriter.WriteLine("              InnerException: " + error.InnerException);
                txtWriter.WriteLine("##################### FINAL ERROR ###########################");
                txtWriter.WriteLine("------------------------------------");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Each of the four listed values yields a label that begins with a line break, which
        /// leaves a blank line between entries. Any other value yields an empty string, so the
        /// header then begins directly with the time.
        /// </summary>
        private static String GetLogTypeString(LogType type)
        {
            string strtype = string.Empty;

            switch (type)
            {
                case LogType.None:
                    strtype = "\r\nLog Entrada : ";
                    break;

                case LogType.Info:
                    strtype = "\r\nLog Informação Entrada : ";
                    break;

                case LogType.Error:
                    strtype = "\r\nLog Erro Entrada : ";
                    break;

                case LogType.Warning:
                    strtype = "\r\nLog Alerta Entrada : ";
                    break;

                default:
                    break;
            }
            return strtype;
        }

        /// <summary>
        /// Returns true only when it had to create the folder and false when the folder already
        /// existed. Logger ignores the result.
        /// </summary>
        private static bool CreateDirectoryByName(string path, string name)
        {
            var _combine = Path.Combine(path, name);
            if (!Directory.Exists(_combine))
            {
                Directory.CreateDirectory(_combine);
                return true;
            }
            return false;
        }
        #endregion
    }
}
