// Stand-in for the outside mail helper that the assessment tool embeds and starts; this is not
// the real helper. It writes the mail as an .eml file into an Outbox folder beside its own exe,
// since no mail server is reachable.
using System;
using System.IO;
using System.Net.Mail;

namespace MailSender
{
	/// <summary>
	/// Writes one mail with one attached file, taken from the -to, -subject and -files switches
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Returns 0 when the mail was written and 1 otherwise
		/// </summary>
		/// <param name="arrArgs">-to "address" -subject "subject" -files "path"</param>
		static int Main(string[] arrArgs)
		{
			string strTo = null;
			string strSubject = null;
			string strFile = null;

			for (int intIndex = 0; intIndex + 1 < arrArgs.Length; intIndex += 2)
			{
				switch (arrArgs[intIndex])
				{
					case "-to":
						strTo = arrArgs[intIndex + 1];
						break;
					case "-subject":
						strSubject = arrArgs[intIndex + 1];
						break;
					case "-files":
						// The caller passes a single path here.
						strFile = arrArgs[intIndex + 1];
						break;
				}
			}

			try
			{
				string strOutbox = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Outbox");
				Directory.CreateDirectory(strOutbox);

				using (MailMessage objMessage = new MailMessage("assessment@localhost", strTo, strSubject, string.Empty))
				using (SmtpClient objClient = new SmtpClient())
				{
					objMessage.Attachments.Add(new Attachment(strFile));
					objClient.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
					objClient.PickupDirectoryLocation = strOutbox;
					objClient.Send(objMessage);
				}
				return 0;
			}
			catch (Exception objException)
			{
				Console.Error.WriteLine(objException.Message);
				return 1;
			}
		}
	}
}
