/*
 * Sends a string to another top-level window as a WM_COPYDATA message using User32 imports. Send
 * finds the window by class name and title and marshals a MyCopyDataStruct built from the message
 * into a pinned byte array. It then points a COPYDATASTRUCT at that buffer, carrying operationType
 * in dwData, and sends it with SendMessage.
 */
using System.Runtime.InteropServices;

namespace AssistantClass
{
    /// <summary>
    /// WPF窗体之间通信类
    /// </summary>
    public class WpfMessageHelper
    {
        public const int WM_COPYDATA = 0x0000004A;

        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        public static extern System.IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(System.IntPtr wnd, int msg, System.IntPtr wP, System.IntPtr lP);
        /// <summary>
        /// This overload passes COPYDATASTRUCT by reference, so the receiving window gets a pointer
        /// to it as lParam.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(
            System.IntPtr hWnd, // handle to destination window
            int Msg, // message
            System.IntPtr wParam,// first message parameter
            ref COPYDATASTRUCT lParam// second message parameter
        );
        /// <summary>
        /// PostMessage returns without waiting, so it could not be used where a buffer is released
        /// right after the call, as Send does.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "PostMessage")]
        public static extern int PostMessage(System.IntPtr wnd, int msg, System.IntPtr wP, System.IntPtr lP);

        // lpClassName  指向一个指定了窗口类名的空结束字符串.
        // lpWindowName-指向一个指定了窗口名（窗口标题）的空截止符串。 如果 此参数为 NULL , 则为所有窗口全匹配。
        //返回值 若函数调用成功，则返回具有指定类名和窗口名的窗口句柄；若函数调用失败，则返回值为NULL 。
        /// <summary>
        /// 给其他窗体发送消息
        /// </summary>
        /// <param name="className">指向一个指定了窗口类名的空结束字符串.</param>
        /// <param name="windowName">指向一个指定了窗口名（窗口标题）的空截止符串。 如果 此参数为 NULL , 则为所有窗口全匹配。</param>
        /// <param name="message">给目标程序发送的信息内容</param>
        /// <param name="operationType">消息类型：操作存放文件夹、其他信息(方便进行操作)</param>
        /// <returns>SendMessage的返回值，未找到目标窗口时返回-1</returns>
        public static int Send(string className, string windowName, string message, int operationType)
        {
            // 获取窗体句柄  
            System.IntPtr destHandle = FindWindow(className, windowName);
            // 没有找到目标程序  
            if (destHandle == System.IntPtr.Zero) return -1;

            // Both the upper-case and the lower-case forms of the message are stored, with Status
            // set to true.
            MyCopyDataStruct myCds = default(MyCopyDataStruct);
            myCds.CPath = message.ToUpper();
            myCds.LPath = message.ToLower();
            myCds.Status = true;
            int myCdsSize = Marshal.SizeOf(typeof(MyCopyDataStruct));
            byte[] arr = new byte[myCdsSize];
            // The buffer is pinned so its address stays fixed while the receiver reads it. The pin
            // is released only after SendMessage returns.
            GCHandle h = GCHandle.Alloc(arr, GCHandleType.Pinned);
            System.IntPtr tempBuffPtr = h.AddrOfPinnedObject();
            Marshal.StructureToPtr(myCds, tempBuffPtr, false);

            // 填充结构体
            COPYDATASTRUCT cds = default(COPYDATASTRUCT);
            // operationType travels in dwData, so the receiver can tell message kinds apart
            // without reading the buffer.
            cds.dwData = (System.IntPtr)operationType;
            cds.lpData = tempBuffPtr;
            // cbData gives the marshalled byte size, so the receiver knows how much to read from
            // lpData.
            cds.cbData = myCdsSize;

            int returnValue = SendMessage(destHandle, WM_COPYDATA, System.IntPtr.Zero, ref cds);//WM_CopyData模块中指示这是WM_CopyData消息的代码共享代码中
            // Freed only after SendMessage returns, because SendMessage blocks until the target
            // window has handled the message.
            h.Free();
            return returnValue;
        }
    }
}
