/*
 * Keeps a FixedSizeItems set in one file. Store passes the write to BackgroundRunner. Fetch reads
 * the file directly and returns FixedSizeItems.Empty when the file does not exist yet.
 */
using System;
using System.IO;
using System.Linq;


sealed class FileStore : ConfigStore {
	private readonly String filePath;

	internal FileStore(String filePath) {
		this.filePath = filePath;
	}

	public void Store(FixedSizeItems data) {
		BackgroundRunner.RunInBackground(() => FileIo.WriteFile(filePath, data.GetItems()),
			ResourceStrings.GetString(-1386164069),
			ResourceStrings.GetString(-1386164042));
	}

	public FixedSizeItems Fetch() {
		if (!File.Exists(filePath)) {
			return FixedSizeItems.Empty;
		}
		return new FixedSizeItems(FileIo.ReadFile(filePath).ToArray());
	}
}
