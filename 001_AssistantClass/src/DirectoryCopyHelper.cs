/*
 * Copies a directory tree with ZetaLongPaths types, raises progress events, and honours pause and
 * stop flags that another thread can set while the copy runs. Each CopyDirectory call handles one
 * folder level in this order: it makes sure the target exists, copies that level's files, then
 * recurses into each subfolder one level deeper. IsPause and IsStop are checked before every file
 * and every subfolder. Stop, Pause and Resume only set these shared flags, so they take effect at
 * the next check and not in the middle of a file. CompletedEvent comes only from the outermost
 * call, and only if the copy was not stopped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ZetaLongPaths;

namespace AssistantClass
{
    public class DirectoryCopyHelper
    {
        public delegate void ProcessChanged(object sender, ProcessChangedEventArgs arg);
        public delegate void Completed(object sender, CompletedEventArgs arg);

        public Exception Exception { get; private set; }
        public bool IsStop { get; private set; }
        public bool IsPause { get; private set; }
        public bool IsRuning { get; private set; }

        public event ProcessChanged ProcessChangedEvent;
        public event Completed CompletedEvent;

        /// <summary>
        /// Describes one progress step. For a file step, FileInfo is set and DirectoryInfo is null;
        /// for a folder step it is the other way round. ProcessCurrent and ProcessMax count only
        /// within the folder level named by DirectoryLevel.
        /// </summary>
        public class ProcessChangedEventArgs : EventArgs
        {
            public readonly ZlpFileInfo FileInfo;
            public readonly ZlpDirectoryInfo DirectoryInfo;
            public readonly bool IsFileEvent;
            public readonly int ProcessCurrent;
            public readonly int ProcessMax;
            public readonly int DirectoryLevel;

            /// <summary>
            /// True once the step count reaches the total for its level, for example 3 of 3 files.
            /// </summary>
            public bool IsCompleted { get { return ProcessCurrent >= ProcessMax; } }

            public ProcessChangedEventArgs(int processCurrent, int processMax, string path, bool isFileEvent, int directoryLevel = 0)
            {
                this.ProcessCurrent = processCurrent;
                this.ProcessMax = processMax;
                this.DirectoryInfo = !isFileEvent ? new ZlpDirectoryInfo(path) : null;
                this.FileInfo = isFileEvent ? new ZlpFileInfo(path) : null;
                IsFileEvent = isFileEvent;
                DirectoryLevel = directoryLevel;
            }
        }

        /// <summary>
        /// Carries no data; the event itself means the top-level copy ran to its end without being
        /// stopped.
        /// </summary>
        public class CompletedEventArgs : EventArgs
        {
            public CompletedEventArgs()
            {

            }
        }

        /// <summary>
        /// Checked before the next file or subfolder at every level. The file being copied at that
        /// moment finishes first, and the copy then unwinds returning false.
        /// </summary>
        public void Stop()
        {
            IsStop = true;
        }

        /// <summary>
        /// The copy thread then sleeps in 100 ms steps before its next file or folder until Resume
        /// or Stop is called.
        /// </summary>
        public void Pause()
        {
            IsPause = true;
        }

        /// <summary>
        /// Clears Stop as well as Pause, so after a Stop the same instance can start a new copy.
        /// Resume does not continue the copy that was stopped.
        /// </summary>
        public void Resume()
        {
            IsPause = false;
            IsStop = false;
        }

        /// <summary>
        /// Starts at level 0; only that outermost call may raise CompletedEvent.
        /// </summary>
        public bool CopyDirectory(ZlpDirectoryInfo dirToCopy, string targetFolder, bool copyFile = true)
        {
            return CopyDirectory(dirToCopy, targetFolder, copyFile, 0);
        }

        private bool CopyDirectory(ZlpDirectoryInfo dirToCopy, string targetFolder, bool copyFile, int directoryLevel)
        {
            bool result = true;
            // A trailing backslash is needed because names are appended directly. For example,
            // D:\out plus a.txt gives D:\out\a.txt.
            if (!targetFolder.EndsWith("\\"))
            {
                targetFolder += "\\";
            }

            // Reset at the start of every call, including the recursive ones.
            Exception = null;
            {
                ZlpDirectoryInfo dirInfo = new ZlpDirectoryInfo(targetFolder);
                if (!dirInfo.Exists) dirInfo.Create();
            }

            // Files and subfolders are listed once, here. Entries created in the source while the
            // copy runs are not picked up at this level.
            ZlpDirectoryInfo tInfo = new ZlpDirectoryInfo(dirToCopy);
            ZlpFileInfo[] files = tInfo.GetFiles();
            ZlpDirectoryInfo[] dirs = tInfo.GetDirectories();

            int totalDirCount = dirs.Length;
            int totalFileCount = files.Length;

            // Announces the folder phase before any file is copied, reporting 0 of the subfolder
            // count with the first subfolder's path. The event is skipped when there are no
            // subfolders, which also keeps dirs[0] from being read on an empty array.
            if (ProcessChangedEvent != null && dirs.Length != 0) ProcessChangedEvent(this, new ProcessChangedEventArgs(0, totalDirCount, dirs[0].FullName, false, directoryLevel));

            //允许复制文件
            for (int i = 0; i < files.Length; i++)
            {
                // Stop also ends a pause, and a stopped copy returns false.
                while (IsPause && !IsStop)
                {
                    Thread.Sleep(100);
                }

                if (IsStop)
                {
                    result = false;
                    break;
                }

                ZlpFileInfo dealFileInfo = files[i];
                // With copyFile false, only the folder structure is recreated, but a progress
                // event is still raised for every file.
                if (copyFile)
                {
                    // An existing file of the same name in the target is overwritten.
                    dealFileInfo.CopyTo(targetFolder + dealFileInfo.Name, true);
                }

                // i + 1 makes the count 1-based, so the last file reports totalFileCount of
                // totalFileCount and IsCompleted becomes true.
                if (ProcessChangedEvent != null) ProcessChangedEvent(this, new ProcessChangedEventArgs(i + 1, totalFileCount, dealFileInfo.FullName, true, directoryLevel));
            }

            for (int i = 0; i < dirs.Length; i++)
            {
                // Stop also ends a pause, and a stopped copy returns false.
                while (IsPause && !IsStop)
                {
                    Thread.Sleep(100);
                }

                if (IsStop)
                {
                    result = false;
                    break;
                }

                ZlpDirectoryInfo dealDirInfo = dirs[i];
                string dirToCopyStr = targetFolder + dealDirInfo.Name + "\\";

                ZlpDirectoryInfo dInfo = new ZlpDirectoryInfo(dirToCopyStr);
                // The subfolder is created here before recursing; the recursive call checks again
                // and finds it already exists.
                if (!dInfo.Exists) dInfo.Create();

                // A subfolder returns false only after it saw Stop. Its progress event below is
                // still raised, and then this level stops as well.
                result = result && CopyDirectory(dealDirInfo, dirToCopyStr, copyFile, directoryLevel + 1);

                // Raised after the whole subtree of that subfolder has been handled, counting
                // subfolders 1-based.
                if (ProcessChangedEvent != null) ProcessChangedEvent(this, new ProcessChangedEventArgs(i + 1, totalDirCount, dealDirInfo.FullName, false, directoryLevel));
                if (!result)
                {
                    break;
                }
            }

            // Nested calls only pass their result to their parent. The event fires once, at level
            // 0, unless a stop occurred.
            if (CompletedEvent != null && directoryLevel == 0 && !IsStop) CompletedEvent(this, new CompletedEventArgs());
            return result;
        }
    }
}
