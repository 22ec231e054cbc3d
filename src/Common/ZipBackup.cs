/*
 * Packs a single file into a zip archive and unpacks archives back onto disk, using SharpZipLib's
 * streaming classes. CreateZipBackup and CompressFile share the same copy loop and differ only in
 * how the destination path is chosen. Both report their outcome through one static flag instead of
 * throwing. ExtractArchive keeps a timestamped copy of the target file before overwriting it from
 * the archive, and copies it back if extraction fails. LoadDataTableFromZip either unpacks into
 * orgFile and queries it through a provider built from a query string, or loads a library table
 * for other sheet names.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;
using System.Data;

internal sealed class ZipBackup
{
	private IDatabase database = ProviderFactory.CreateProvider();
	public ZipBackup()
	{
	}
	/// <summary>
	/// Shared by both compress methods, each of which overwrites it before returning, so its value
	/// always reflects the most recent call.
	/// </summary>
	private static bool succeeded = false;
	private static ConfirmDialog confirmDialog = new ConfirmDialog();
	/// <summary>
	/// Returns true only when the whole archive is written; any exception, such as a missing source
	/// or an unwritable folder, is swallowed and yields false.
	/// </summary>
	public static bool CreateZipBackup(string sourceFile)
	{
		try
		{
			DirectoryInfo sourceDirectory = new DirectoryInfo(Path.GetDirectoryName(sourceFile));
			// The destination combines the startup folder, a settings value, the source's parent
			// directory name and the current time, so backups of different folders or times get
			// distinct names.
			string destFile = System.Windows.Forms.Application.StartupPath + StringTable.ku(2103620985) + AppSettingsStore.GetHelpUrl() + StringTable.ku(2103684880) + sourceDirectory.Name + StringTable.ku(2103596954) + DateTime.Now.ToString(StringTable.ku(2103639593)) + StringTable.ku(2103684965);

			if (File.Exists(destFile))
			{
				File.Delete(destFile);
			}

			using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(destFile)))
			{
				// SharpZipLib levels run from 0 to 9; 5 sits mid-range between speed and size.
				zipStream.SetLevel(5);
				byte[] buffer = new byte[4096];

				ZipEntry entry = new ZipEntry(Path.GetFileName(sourceFile));
				entry.DateTime = DateTime.Now;
				zipStream.PutNextEntry(entry);

				using (FileStream sourceStream = File.OpenRead(sourceFile))
				{
					int bytesRead;
					// The final zero-byte read is still passed to Write as a no-op before the loop
					// exits; an empty source yields an entry with no data.
					do
					{
						bytesRead = sourceStream.Read(buffer, 0, buffer.Length);
						zipStream.Write(buffer, 0, bytesRead);
					}
					while (bytesRead > 0);
				}
				// Finish writes the zip central directory, without which the archive cannot be
				// read.
				zipStream.Finish();
				zipStream.Close();
			}

			succeeded = true;
		}
		catch
		{
			succeeded = false;
		}

		return succeeded;
	}
	public static bool CompressFile(string sourceFile, string zipFile)
	{
		string destFile = zipFile;

		try
		{
			using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(destFile)))
			{
				zipStream.SetLevel(5);
				byte[] buffer = new byte[4096];

				ZipEntry entry = new ZipEntry(Path.GetFileName(sourceFile));
				entry.DateTime = DateTime.Now;
				zipStream.PutNextEntry(entry);

				using (FileStream sourceStream = File.OpenRead(sourceFile))
				{
					int bytesRead;
					do
					{
						bytesRead = sourceStream.Read(buffer, 0, buffer.Length);
						zipStream.Write(buffer, 0, bytesRead);
					}
					while (bytesRead > 0);
				}
				zipStream.Finish();
				zipStream.Close();
			}

			succeeded = true;
		}
		catch
		{
			succeeded = false;
		}
		return succeeded;
	}

	internal static void ExtractArchive(string ZipPath, string ZipFile)
	{
		var temp = Path.GetDirectoryName(ZipFile) + StringTable.ku(2103631726) + Path.GetFileNameWithoutExtension(ZipFile) + StringTable.ku(2103684979) + DateTime.Now.ToString(StringTable.ku(2103684988)) + StringTable.ku(2103684289);
		try
		{
			if (File.Exists(temp))
			{
				File.Delete(temp);
			}
			// The copy is made before deleting so the original content survives for the restore in
			// the catch block.
			File.Copy(ZipFile, temp);
			File.Delete(ZipFile);

			using (ICSharpCode.SharpZipLib.Zip.ZipInputStream zipStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(ZipPath)))
			{
				// Every entry is written to the same ZipFile path and File.Create truncates it, so
				// with several entries only the last one's bytes remain.
				while (zipStream.GetNextEntry() != null)
				{
					using (System.IO.FileStream streamWriter = File.Create(ZipFile))
					{
						int size = 2048;
						byte[] data = new byte[2048];

						while (true)
						{
							size = zipStream.Read(data, 0, data.Length);
							if (size > 0)
							{
								streamWriter.Write(data, 0, size);
							}
							else
							{
								break;
							}
						}
					}
				}
			}
			Notifier.ShowInfo(StringTable.ku(2103684948));
		}
		catch (System.Exception)
		{
			Notifier.ShowInfo(StringTable.ku(2103685048));
			try
			{
				if (File.Exists(temp))
				{
					// Overwrite is allowed because a partial file may already exist at ZipFile.
					System.IO.File.Copy(temp, ZipFile, true);
				}
			}
			catch { }
		}
	}
	/// <summary>
	/// On any exception the table is returned empty; tempFile stays empty unless at least one entry
	/// was extracted.
	/// </summary>
	internal static DataTable LoadDataTableFromZip(string ZipPath, string orgFile, out string tempFile, string sheetName)
	{
		var query = string.Empty;
		var table = new DataTable();
		tempFile = string.Empty;
		string WorkSheetPath = string.Empty;
		try
		{
			if (sheetName == StringTable.ku(2103685020))
			{
				using (ICSharpCode.SharpZipLib.Zip.ZipInputStream zipStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(ZipPath)))
				{
					while (zipStream.GetNextEntry() != null)
					{
						tempFile = orgFile;
						using (System.IO.FileStream streamWriter = File.Create(tempFile))
						{
							int size = 2048;
							byte[] data = new byte[2048];
							while (true)
							{
								size = zipStream.Read(data, 0, data.Length);
								if (size > 0)
								{
									streamWriter.Write(data, 0, size);
								}
								else
								{
									break;
								}
							}
						}
					}
				}
				query = StringTable.ku(2103636138) + tempFile + StringTable.ku(2103636195);
				var fn = ProviderFactory.CreateProvider(query);
				table = fn.QueryTable(StringTable.ku(2103685102));
			}
			else
			{
				table = SqlEscaper.LoadCompanyLibrary();
			}
		}
		catch (System.Exception)
		{
			try
			{
				System.IO.File.Copy(WorkSheetPath, orgFile);
			}
			catch { }
		}

		return table;
	}
}
