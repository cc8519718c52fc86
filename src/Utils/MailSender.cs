using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace Gizmox.SoldeLia.Migration.Common.Utils
{
    /// <summary>
    /// Represents a mail sender
    /// </summary>
    class MailSender
    {
        #region Private Members

        /// <summary>
        /// Holds the MailSender exe file
        /// </summary>
        string mstrMailSenderExe;

        /// <summary>
        /// Holds the MailSender folder
        /// </summary>
        string mstrMailSenderFolder;
        #endregion

        #region Constructor
        public MailSender(string strFolder)
        {
            this.mstrMailSenderFolder = strFolder;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Makes sure the MailSender exe is extracted to the target folder
        /// </summary>
        private void EnsureMailSenderExeInstalled()
        {
            // The path is resolved once per instance; after that the folder and file checks are
            // skipped, even if the file is later deleted.
            if (mstrMailSenderExe == null)
            {
                if (!Directory.Exists(mstrMailSenderFolder))
                {
                    Directory.CreateDirectory(mstrMailSenderFolder);
                }

                mstrMailSenderExe = Path.Combine(mstrMailSenderFolder, "MailSender.exe");

                // An existing file is reused as is and never overwritten, so a stale copy in the
                // folder stays in use.
                if (!File.Exists(mstrMailSenderExe))
                {
                    using (Stream objMailSenderExeStream = typeof(MailSender).Assembly.GetManifestResourceStream("Gizmox.SoldeLia.Migration.Common.Utils.MailSender.exe"))
                    {
                        // When the resource is missing nothing is written, and the later process
                        // start fails, making SendMail return false.
                        if (objMailSenderExeStream != null)
                        {
                            using (FileStream objFileStream = File.OpenWrite(mstrMailSenderExe))
                            {
                                byte[] arrData = new byte[4096];
                                int intLength;
                                
                                // Copies in 4096 byte chunks until Read returns zero, which marks
                                // the end of the embedded stream.
                                while ((intLength = objMailSenderExeStream.Read(arrData, 0, 4096)) > 0)
                                {
                                    objFileStream.Write(arrData, 0, intLength);
                                }

                                // Ensure flush
                                objFileStream.Flush();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Escapes a value so it stays a single quoted command line argument
        /// </summary>
        /// <param name="strValue">The value to escape</param>
        private static string EscapeArgument(string strValue)
        {
            // A null value becomes an empty quoted argument rather than failing.
            if (strValue == null)
            {
                return string.Empty;
            }

            // Doubles the backslashes that precede a quote and escapes the quote, so a\"b becomes
            // a\\\"b and the value stays one argument.
            string strEscaped = Regex.Replace(strValue, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled so they do not escape the closing quote added
            // around the argument.
            return Regex.Replace(strEscaped, @"(\\+)$", @"$1$1");
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sends a mail with the following file
        /// </summary>
        /// <param name="strTo">The email to send</param>
        /// <param name="strSubject">The email subject</param>
        /// <param name="strFile">The file to attach</param>
        public bool SendMail(string strTo, string strSubject, string strFile)
        {
            try
            {
                this.EnsureMailSenderExeInstalled();

                Process objProcess = new Process();
                objProcess.StartInfo.UseShellExecute = false;
                objProcess.StartInfo.FileName = mstrMailSenderExe;
                objProcess.StartInfo.CreateNoWindow = true;
                // Every value is escaped and wrapped in quotes, so spaces in the address, subject
                // or path do not split arguments.
                objProcess.StartInfo.Arguments = String.Format("-to \"{0}\" -subject \"{1}\" -files \"{2}\"", EscapeArgument(strTo), EscapeArgument(strSubject), EscapeArgument(strFile));
                // The process is only started, not awaited, so true means the helper launched, not
                // that the mail was sent.
                objProcess.Start();
                return true;
            }
            catch
            {
                // Failed to start the process
            }
            // Any exception, including a failure to extract the helper, is reported only as false.
            return false;
        }
        #endregion
    }
}
