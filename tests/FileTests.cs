/*
 * Exercises the library's file helpers on real temporary folders: checksums (L5), file and folder
 * operations (L6), QR code images (L8), the event-raising folder copier (L9) and the file and
 * folder dialogs (L21). Each test works inside a Temp scoped by a using block; paths are built
 * either with its indexer and forward slashes or by joining Folder with backslashes, and the
 * assertions compare both forms as the same place. The dialog test runs its body through Gui.Run,
 * which answers every dialog that opens with gui.FilePath.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using AssistantClass;
using ZetaLongPaths;
using Xunit;

namespace Tests
{
    /// <summary>
    /// L5 校验值、L6 文件与文件夹、L8 二维码、L9 文件夹复制。路径按代码的写法用反斜杠（MONO_IOMAP=all）。
    /// </summary>
    public class FileTests
    {
        [Fact]
        public void L5_CheckSumOfStringBytesStreamAndFiles()
        {
            using (Temp temp = new Temp())
            {
                string file = temp.Write("a.txt", "abc");
                CheckSumProvider dashed = new CheckSumProvider();
                // The default provider writes lowercase bytes joined by hyphens: 16 digest bytes
                // give 32 hex digits plus 15 hyphens, 47 characters in all.
                Assert.Equal("90-01-50-98-3c-d2-4f-b0-d6-96-3f-7d-28-e1-7f-72", dashed.GetChecksum(Encoding.ASCII.GetBytes("abc")));
                // Checksum keeps the last result, so each later call is compared with the digest
                // of the same three bytes read from a FileInfo, a ZlpFileInfo and a stream.
                Assert.Equal(dashed.Checksum, dashed.GetChecksum(new FileInfo(file)));
                Assert.Equal(dashed.Checksum, dashed.GetChecksum(new ZlpFileInfo(file)));
                Assert.Equal(dashed.Checksum, dashed.GetChecksum(new MemoryStream(Encoding.ASCII.GetBytes("abc"))));
                // 从流的当前位置读到结尾
                MemoryStream rest = new MemoryStream(Encoding.ASCII.GetBytes("xabc"));
                // Reading one byte moves the position past the leading x, so only abc is hashed
                // and the digest still matches.
                rest.ReadByte();
                Assert.Equal(dashed.Checksum, dashed.GetChecksum(rest));

                // With MD5_32 and true the result is uppercase hex without separators, which the
                // length check below confirms as 32 characters.
                CheckSumProvider upper = new CheckSumProvider(ChecksumType.MD5_32, true);
                // 字符串按 UTF-16LE 计算
                Assert.Equal("CE1473CF80C6B3FDA8E3DFC006ADC315", upper.GetChecksum("abc"));
                Assert.Equal(32, upper.Checksum.Length);

                // Empty input and a file that does not exist both yield an empty string instead of
                // an exception.
                Assert.Equal(string.Empty, upper.GetChecksum(new byte[0]));
                Assert.Equal(string.Empty, upper.GetChecksum(new FileInfo(temp["missing.txt"])));
                // Neither empty result replaced Checksum; it still holds the digest of the string
                // from before.
                Assert.Equal("CE1473CF80C6B3FDA8E3DFC006ADC315", upper.Checksum);
            }
        }

        [Fact]
        public void L6_CreateCopyMoveRenameAndDelete()
        {
            using (Temp temp = new Temp())
            {
                string source = temp.Folder + "\\src";
                Assert.True(IOHelper.CreateDirectory(source + "\\sub"));
                Assert.True(IOHelper.IsDirectoryExists(source + "\\sub"));
                // The two calls leave two lines, so WriteTxt appends a line to an existing file
                // instead of replacing it.
                IOHelper.WriteTxt(source + "\\a.txt", "第一行");
                IOHelper.WriteTxt(source + "\\a.txt", "第二行");
                IOHelper.WriteTxt(source + "\\sub\\b.txt", "b");
                Assert.Equal(new[] { "第一行", "第二行" }, File.ReadAllLines(temp["src/a.txt"]));

                Assert.True(IOHelper.CopyFile(source + "\\a.txt", source + "\\c.txt"));
                // Passing false as the last argument makes the copy fail now that c.txt exists.
                Assert.False(IOHelper.CopyFile(source + "\\a.txt", source + "\\c.txt", false));
                // The copy includes the sub folder and its file, checked through the copy path.
                Assert.True(IOHelper.CopyDirectory(source, temp.Folder + "\\copy"));
                Assert.True(File.Exists(temp["copy/sub/b.txt"]));
                string error = null;
                // The ref overload reports a missing source by returning false and filling error
                // with a message.
                Assert.False(IOHelper.CopyDirectory(temp.Folder + "\\none", temp.Folder + "\\copy2", ref error));
                Assert.NotEmpty(error);
                // 子文件夹里的文件复制失败，整个复制也失败（Mono 把文件复制进同名文件夹，故再套一层同名文件夹挡住它）
                Directory.CreateDirectory(temp["blocked/sub/b.txt/b.txt"]);
                error = null;
                Assert.False(IOHelper.CopyDirectory(source, temp.Folder + "\\blocked", ref error));
                Assert.NotEmpty(error);

                // CopyDir and MoveDir return nothing, so success is checked on disk; after the
                // move the old folder is gone.
                IOHelper.CopyDir(temp["src"], temp["dir"]);
                Assert.True(File.Exists(temp["dir/sub/b.txt"]));
                IOHelper.MoveDir(temp["dir"], temp["moved"]);
                Assert.False(Directory.Exists(temp["dir"]));
                Assert.True(File.Exists(temp["moved/a.txt"]));

                // The rename works once; the second call fails because c.txt no longer exists.
                Assert.True(IOHelper.UpdateFileName(source + "\\c.txt", source + "\\d.txt"));
                Assert.False(IOHelper.UpdateFileName(source + "\\c.txt", source + "\\e.txt"));
                Assert.True(IOHelper.MoveFileTo(source + "\\d.txt", temp.Folder + "\\d.txt"));
                Assert.True(IOHelper.RenameDirectory(temp.Folder + "\\moved", temp.Folder + "\\renamed"));
                Assert.True(IOHelper.IsFileExists(temp.Folder + "\\renamed\\a.txt"));
                // Moving a folder that does not exist returns false instead of throwing.
                Assert.False(IOHelper.MoveDirectoryTo(temp.Folder + "\\none", temp.Folder + "\\x"));

                Assert.True(IOHelper.DeteleFileByPathStr(temp["d.txt"]));
                Assert.False(File.Exists(temp["d.txt"]));
                Assert.True(IOHelper.DeteleFolderByPathStr(temp["renamed"]));
                Assert.False(Directory.Exists(temp["renamed"]));
                // A string that names no folder on disk makes the delete return false.
                Assert.False(IOHelper.DeteleFolderByPathStr("不是路径"));

                // ClearDirectory empties copy but keeps the folder itself; on a path that does not
                // exist it creates the folder and still returns true.
                Assert.True(IOHelper.ClearDirectory(temp.Folder + "\\copy"));
                Assert.Empty(Directory.GetFileSystemEntries(temp["copy"]));
                Assert.True(IOHelper.ClearDirectory(temp.Folder + "\\fresh"));
                Assert.True(Directory.Exists(temp["fresh"]));
            }
        }

        [Fact]
        public void L6_EmptyFoldersAreFoundAndRemoved()
        {
            using (Temp temp = new Temp())
            {
                // empty holds only the empty folder deeper, while full holds a file, so the two
                // branches test both outcomes.
                Directory.CreateDirectory(temp["root/empty/deeper"]);
                temp.Write("root/full/f.txt", "x");
                ZlpDirectoryInfo root = new ZlpDirectoryInfo(temp["root"]);
                // By default a folder whose only content is empty subfolders counts as empty; with
                // true the same folder counts as not empty because deeper is still there.
                Assert.True(IOHelper.IsEmptyDirectory(new ZlpDirectoryInfo(temp["root/empty"])));
                Assert.False(IOHelper.IsEmptyDirectory(new ZlpDirectoryInfo(temp["root/empty"]), true));
                Assert.False(IOHelper.IsEmptyDirectory(root));

                // The empty branch, with its empty child, is removed while full and its file stay.
                IOHelper.RemoveEmptyDirectory(temp["root"]);
                Assert.False(Directory.Exists(temp["root/empty"]));
                Assert.True(Directory.Exists(temp["root/full"]));
            }
        }

        [Fact]
        public void L6_ListingAndNames()
        {
            using (Temp temp = new Temp())
            {
                string a = temp.Write("a.txt", "a");
                temp.Write("sub/b.txt", "b");
                // Given a ZlpDirectoryInfo, GetFiles also returns the file in sub, while the two
                // FolderPath methods look only at the top level.
                Assert.Equal(new[] { "a.txt", "b.txt" }, IOHelper.GetFiles(new ZlpDirectoryInfo(temp.Folder)).Select(f => f.Name).OrderBy(n => n));
                Assert.Equal(new[] { "a.txt" }, IOHelper.GetFilesByFolderPath(temp.Folder).Select(f => f.Name));
                Assert.Equal(new[] { "sub" }, IOHelper.GetDirByFolderPath(temp.Folder).Select(d => d.Name));
                // A folder that does not exist gives an empty list here, whereas GetAllFies throws
                // FileNotFoundException for the same case.
                Assert.Empty(IOHelper.GetFilesByFolderPath(temp["none"]));
                // The count of 2 shows GetAllFies also takes files from subfolders.
                Assert.Equal(2, IOHelper.GetAllFies(temp.Folder).Count);
                Assert.Throws<FileNotFoundException>(() => IOHelper.GetAllFies(temp["none"]));

                // GetFileNameExt proposes a free name: a.txt exists, so it returns a(1).txt; once
                // a(1).txt is written it returns a(2).txt; a name not on disk comes back
                // unchanged.
                Assert.Equal(temp["a(1).txt"], IOHelper.GetFileNameExt(a));
                temp.Write("a(1).txt", "a");
                Assert.Equal(temp["a(2).txt"], IOHelper.GetFileNameExt(a));
                Assert.Equal(temp["new.txt"], IOHelper.GetFileNameExt(temp["new.txt"]));

                // The base path ends with a separator, and the relative result uses forward
                // slashes.
                Assert.Equal("sub/b.txt", IOHelper.GetRelativePath(temp.Folder + "/", temp["sub/b.txt"]));
                Assert.Equal("b.txt", IOHelper.GetFileName(temp["sub/b.txt"]));
                // GetDirectoryName returns the last segment of a folder path, not its parent.
                Assert.Equal("sub", IOHelper.GetDirectoryName(temp["sub"]));
                // The long-path prefix is skipped and the letter comes back without its colon; an
                // empty path gives an empty string.
                Assert.Equal("C", IOHelper.GetLetter(@"\\?\C:\data"));
                Assert.Equal(string.Empty, IOHelper.GetLetter(""));
                Assert.StartsWith(IOHelper.GetTempPath(), IOHelper.GetRandomTempFilePath(".tmp"));
                Assert.EndsWith(".tmp", IOHelper.GetRandomTempFilePath(".tmp"));

                // The four cases show where the name is split: 图纸.123abc gives 图纸.123 and abc,
                // 12-3-ab gives 12-3 and ab with the joining hyphen dropped, a name with no
                // leading code gives an empty first part, and a code with nothing after it gives
                // an empty second part.
                Assert.Equal(new[] { "图纸.123", "abc" }, IOHelper.AnalysisFileName("图纸.123abc"));
                Assert.Equal(new[] { "12-3", "ab" }, IOHelper.AnalysisFileName("12-3-ab"));
                Assert.Equal(new[] { "", "readme" }, IOHelper.AnalysisFileName("readme"));
                Assert.Equal(new[] { "12-3", "" }, IOHelper.AnalysisFileName("12-3"));

                // With 2 WriteTxt returns a readable stream holding the given text; with 3 it
                // returns Stream.Null itself.
                Assert.Equal("路径", new StreamReader(IOHelper.WriteTxt("路径", 2)).ReadToEnd());
                Assert.Same(Stream.Null, IOHelper.WriteTxt("路径", 3));
            }
        }

        [Fact]
        public void L8_QrCodeToFileAndStream()
        {
            using (Temp temp = new Temp())
            {
                string path = temp["qr.png"];
                // CreateQrCode returns the path it wrote to.
                Assert.Equal(path, IOHelper.CreateQrCode(path, "hello"));
                using (Bitmap image = new Bitmap(path))
                {
                    // 版本 1：21 个模块加两边各 4 个空白模块，每个模块 5 像素
                    Assert.Equal(145, image.Width);
                    // The quiet zone is 4 modules of 5 pixels, so pixels 0 to 19 are white; pixel
                    // 22 lies in module 4, the outer ring of the top-left finder pattern, which is
                    // dark.
                    Assert.Equal(Color.White.ToArgb(), image.GetPixel(2, 2).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), image.GetPixel(22, 22).ToArgb());
                }

                // At 2 pixels per module the same 29-module width becomes 58 pixels, and the
                // stream holds JPEG data.
                using (MemoryStream stream = IOHelper.CreateQrFileStream("hello", ImageFormat.Jpeg, 2))
                using (Image image = Image.FromStream(stream))
                {
                    Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
                    Assert.Equal(58, image.Width);
                }
            }
        }

        [Fact]
        public void L9_DirectoryCopyRaisesProgressAndCompletion()
        {
            using (Temp temp = new Temp())
            {
                temp.Write("src/a.txt", "a");
                temp.Write("src/b.txt", "b");
                temp.Write("src/sub/c.txt", "c");
                DirectoryCopyHelper helper = new DirectoryCopyHelper();
                List<DirectoryCopyHelper.ProcessChangedEventArgs> events = new List<DirectoryCopyHelper.ProcessChangedEventArgs>();
                int completed = 0;
                // Both events are recorded so the test can check every file event, the directory
                // level and the final completion event.
                helper.ProcessChangedEvent += (s, e) => events.Add(e);
                helper.CompletedEvent += (s, e) => completed++;

                // The destination is joined with a backslash while the file check uses the
                // indexer; both must reach the same copy.
                Assert.True(helper.CopyDirectory(new ZlpDirectoryInfo(temp["src"]), temp.Folder + "\\dst"));
                Assert.Equal("c", File.ReadAllText(temp["dst/sub/c.txt"]));
                Assert.Equal(1, completed);
                // Each of the three files is reported once, including c.txt from the subfolder.
                Assert.Equal(new[] { "a.txt", "b.txt", "c.txt" }, events.Where(e => e.IsFileEvent).Select(e => e.FileInfo.Name).OrderBy(n => n));
                // c.txt sits one folder below the source, so its event carries DirectoryLevel 1.
                Assert.True(events.Single(e => e.IsFileEvent && e.FileInfo.Name == "c.txt").DirectoryLevel == 1);
                // The last event marks completion and is not a file event, and CompletedEvent
                // fired exactly once.
                Assert.True(events.Last().IsCompleted && !events.Last().IsFileEvent);
            }
        }

        [Fact]
        public void L9_StopPauseAndResume()
        {
            using (Temp temp = new Temp())
            {
                temp.Write("src/a.txt", "a");
                DirectoryCopyHelper helper = new DirectoryCopyHelper();
                // Stopping before any copy keeps the helper stopped, so the copy creates the
                // target folder but no files; GetFiles would throw if the folder were missing.
                helper.Stop();
                helper.CopyDirectory(new ZlpDirectoryInfo(temp["src"]), temp["stopped"]);
                Assert.Empty(Directory.GetFiles(temp["stopped"]));

                // Resume clears the stopped state, and Pause then makes the next copy wait, which
                // is why it runs on its own thread.
                helper.Resume();
                helper.Pause();
                Thread copy = new Thread(() => helper.CopyDirectory(new ZlpDirectoryInfo(temp["src"]), temp["paused"]));
                copy.Start();
                // The sleep gives the thread time to reach the pause; the file must not exist yet.
                Thread.Sleep(300);
                Assert.False(File.Exists(temp["paused/a.txt"]));
                helper.Resume();
                // After Resume the copy finishes within five seconds.
                Assert.True(copy.Join(5000));
                Assert.True(File.Exists(temp["paused/a.txt"]));

                // 暂停中停止：复制结束，返回 false
                bool copied = true;
                helper.Pause();
                // copied is written by the thread and read only after Join, so the result is
                // visible to the test thread.
                copy = new Thread(() => copied = helper.CopyDirectory(new ZlpDirectoryInfo(temp["src"]), temp["paused-stopped"]));
                copy.Start();
                Thread.Sleep(300);
                // Stop is called while the copy waits in its pause; the copy then ends without
                // writing a.txt and returns false.
                helper.Stop();
                Assert.True(copy.Join(5000));
                Assert.False(copied);
                Assert.False(File.Exists(temp["paused-stopped/a.txt"]));
            }
        }
    }
}

namespace Tests
{
    /// <summary>
    /// L21 对话框：测试回答打开的对话框。
    /// </summary>
    public class DialogTests
    {
        [Fact]
        public void L21_FileAndFolderDialogsReturnTheChoice()
        {
            using (Temp temp = new Temp())
            {
                string file = temp.Write("a.txt", "a");
                // The body runs on the STA thread that Gui.Run creates, while its timer answers
                // each dialog with the current FilePath.
                Gui.Run(gui =>
                {
                    gui.FilePath = file;
                    // A filter and false lead to a file dialog, and the full chosen path is
                    // returned.
                    Assert.Equal(file, ControlHelper.OpenFolderOrFileDialog("文本|*.txt", false));
                    gui.FilePath = temp["out.xls"];
                    // ShowSaveFileDialogEx returns only the file name, without the folder.
                    Assert.Equal("out.xls", ControlHelper.ShowSaveFileDialogEx("(Excel文件)|*.xls"));
                    gui.FilePath = temp.Folder;
                    // Without arguments the same method returns the chosen folder.
                    Assert.Equal(temp.Folder, ControlHelper.OpenFolderOrFileDialog());

                    // A null FilePath makes the timer cancel each dialog; every cancelled call
                    // gives an empty string except ShowSaveFileDialog, which returns a single
                    // backslash.
                    gui.FilePath = null;
                    Assert.Equal(string.Empty, ControlHelper.OpenFileDialog(null));
                    Assert.Equal("\\", ControlHelper.ShowSaveFileDialog(null));
                    Assert.Equal(string.Empty, ControlHelper.ShowSaveFileDialogEx(null));
                    Assert.Equal(string.Empty, ControlHelper.OpenFolderDialog());
                });
            }
        }
    }
}
