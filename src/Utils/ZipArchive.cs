using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Security.Cryptography;

namespace Gizmox.SoldeLia.Migration.Common.Utils
{
	/// <summary>
	/// Class for creating zipped archives for .NET objects
	/// </summary>
	internal class ZipArchive
	{
		#region Fields

		/// <summary>
		/// The zip file.
		/// </summary>
		private readonly ZipFile mobjZipFile;
		#endregion Fields

		#region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ZipArchive"/> class.
        /// </summary>
        /// <param name="objZipFile">The obj zip file.</param>
		private ZipArchive(ZipFile objZipFile)
		{
			this.mobjZipFile = objZipFile;
			
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Opens zip archive for update for adding new items to it.
		/// </summary>
		public void Open()
		{
			// Must be called before AddDirecotory, because files are added to a pending update
			// that only Close commits.
			this.mobjZipFile.BeginUpdate();
		}

		public void AddDirecotory(string strDirectory)
		{
			// A missing folder adds nothing and raises no error.
			if (Directory.Exists(strDirectory))
			{
				// Only files directly in the folder are added; subfolders are not walked.
				foreach (string strFile in Directory.GetFiles(strDirectory))
				{
					// Entries are named by file name only, so files end up at the archive root.
					// The file is opened when the update is committed, not now.
					mobjZipFile.Add(new ZipArchiveFile(strFile), Path.GetFileName(strFile));
				}
			}
		}

		/// <summary>
		/// Closes zip archive after committing all items.
		/// </summary>
		public void Close()
		{
			// Commit writes the pending entries; closing without it would leave the archive
			// without them.
			this.mobjZipFile.CommitUpdate();
			this.mobjZipFile.Close();
		}

		/// <summary>
		/// Creates the uncompressed archive file.
		/// </summary>
		/// <param name="strFile">The zip archive file.</param>
		/// <returns></returns>
		public static ZipArchive Create(string strFile)
		{
			return (new ZipArchive(ZipFile.Create(strFile)));
		}

		#region ZipArchiveFile

		/// <summary>
		/// Zip archive file implementation.
		/// </summary>
		internal class ZipArchiveFile : IStaticDataSource
		{
			/// <summary>
			/// The file name.
			/// </summary>
			private readonly string mstrFile;
			
			#region Constructors
			
			/// <summary>
			/// Initializes a new instance of the <see cref="ZipArchiveFile"/> class.
			/// </summary>
			/// <param name="strFile">The file.</param>
			internal ZipArchiveFile(string strFile)
			{
				this.mstrFile = strFile;
			}
			
			#endregion Constructors

			#region IStaticDataSource Members

			/// <summary>
			/// Gets the source.
			/// </summary>
			/// <returns></returns>
			public Stream GetSource()
			{
				// Called by the zip library while committing; each call opens a new read stream on
				// the file.
				return File.OpenRead(this.mstrFile);
			}

			#endregion IStaticDataSource Members
		}
		#endregion ZipArchiveFile
		#endregion Methods

	}
}
