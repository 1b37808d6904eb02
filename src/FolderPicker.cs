/*
 * Shows the Windows shell's folder-selection dialog through COM interop and keeps the chosen
 * folder as a path string. ShowDialog seeds the dialog's start folder from the stored path when
 * one is set, switches the dialog into folder-picking mode, and on success reads the selection
 * back as a file-system path and stores it. The stored path is both input and output: SetPath
 * before ShowDialog picks the starting folder, and GetPath afterwards reads the result.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed class FolderPicker {
    private string selectedPath = null;

    /// <summary>
    /// Creating this class with new makes the shell's file-open dialog COM object from the CLSID in
    /// the Guid attribute; the cast to IFileOpenDialog then queries for that interface.
    /// </summary>
    [ComImport, Guid("DC1C5A9C-E88A-4DDE-A5A1-60F82A20AEF7")]
    private class FileOpenDialog { }

    [DllImport("shell32.dll", EntryPoint = "SHILCreateFromPath")]
    private static extern int SHILCreateFromPath([MarshalAs(UnmanagedType.LPWStr)] string pszPath, out System.IntPtr /*PIDLIST_ABSOLUTE*/ ppidl, ref uint rgflnOut);

    /// <summary>
    /// Since the interface is bound as IUnknown-based, calls go by slot position, so declarations
    /// must keep the native order. Removing or reordering any entry, even one never called here,
    /// would shift every later call.
    /// </summary>
    [ComImportAttribute]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("42f85136-db7e-439c-85f1-e4075d135fc8")]
    private interface IFileOpenDialog {
        /// <summary>
        /// PreserveSig makes Show return the HRESULT instead of throwing, so ShowDialog can tell
        /// cancellation apart from other failures.
        /// </summary>
        [PreserveSig]
        uint Show([In] System.IntPtr parent); // IModalWindow

        void SetFileTypes();

        void SetFileTypeIndex([In] uint iFileType);

        void GetFileTypeIndex(out uint piFileType);

        void Advise();

        void Unadvise();

        void SetOptions([In] FolderPicker.FileOpenOptions fos);

        void GetOptions(out FolderPicker.FileOpenOptions pfos);

        void SetDefaultFolder(IShellItem psi);

        void SetFolder(FolderPicker.IShellItem psi);

        void GetFolder(out FolderPicker.IShellItem ppsi);

        void GetCurrentSelection(out IShellItem ppsi);

        void SetFileName([In, MarshalAs(UnmanagedType.LPWStr)] string pszName);

        void GetFileName([MarshalAs(UnmanagedType.LPWStr)] out string pszName);

        void SetTitle([In, MarshalAs(UnmanagedType.LPWStr)] string pszTitle);

        void SetOkButtonLabel([In, MarshalAs(UnmanagedType.LPWStr)] string pszText);

        void SetFileNameLabel([In, MarshalAs(UnmanagedType.LPWStr)] string pszLabel);

        void GetResult(out IShellItem ppsi);

        void AddPlace(FolderPicker.IShellItem psi, int alignment);

        void SetDefaultExtension([In, MarshalAs(UnmanagedType.LPWStr)] string pszDefaultExtension);

        void Close(int hr);

        void SetClientGuid();

        void ClearClientData();

        void SetFilter([MarshalAs(UnmanagedType.Interface)] System.IntPtr pFilter);

        void GetResults([MarshalAs(UnmanagedType.Interface)] out System.IntPtr ppenum);

        void GetSelectedItems([MarshalAs(UnmanagedType.Interface)] out System.IntPtr ppsai);
    }

    [DllImport("shell32.dll", EntryPoint = "SHCreateShellItem")]
    private static extern int SHCreateShellItem(System.IntPtr /*PIDLIST_ABSOLUTE*/ pidlParent, System.IntPtr /*IShellFolder*/ psfParent, System.IntPtr /*PCUITEMID_CHILD*/ pidl, out FolderPicker.IShellItem ppsi);

    /// <summary>
    /// The same positional binding applies here; of these slots only GetDisplayName is called.
    /// </summary>
    [ComImportAttribute]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("43826D1E-E718-42EE-BC55-A1E261C37BFE")]
    private interface IShellItem {
        void BindToHandler();

        void GetParent();

        void GetDisplayName([In] FolderPicker.DisplayNameKind sigdnName, [MarshalAs(UnmanagedType.LPWStr)] out string ppszName);

        void GetAttributes();

        void Compare();
    }

    [DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
    private static extern System.IntPtr GetActiveWindow();

    /// <summary>Currently selected folder path.</summary>
    public string GetPath() {
        return this.selectedPath;
    }

    public void SetPath(string path) {
        this.selectedPath = path;
    }

    /// <summary>
    /// These mirror the native option bits; this class only adds FOS_PICKFOLDERS and
    /// FOS_FORCEFILESYSTEM.
    /// </summary>
    [Flags]
    private enum FileOpenOptions : uint {
        FOS_OVERWRITEPROMPT = 2u,
        FOS_STRICTFILETYPES = 4u,
        FOS_NOCHANGEDIR = 8u,
        FOS_PICKFOLDERS = 32u,
        FOS_FORCEFILESYSTEM = 64u,
        FOS_ALLNONSTORAGEITEMS = 128u,
        FOS_NOVALIDATE = 256u,
        FOS_ALLOWMULTISELECT = 512u,
        FOS_PATHMUSTEXIST = 2048u,
        FOS_FILEMUSTEXIST = 4096u,
        FOS_CREATEPROMPT = 8192u,
        FOS_SHAREAWARE = 16384u,
        FOS_NOREADONLYRETURN = 32768u,
        FOS_NOTESTFILECREATE = 65536u,
        FOS_HIDEMRUPLACES = 131072u,
        FOS_HIDEPINNEDPLACES = 262144u,
        FOS_NODEREFERENCELINKS = 1048576u,
        FOS_DONTADDTORECENT = 33554432u,
        FOS_FORCESHOWHIDDEN = 268435456u,
        FOS_DEFAULTNOMINIMODE = 536870912u,
        FOS_FORCEPREVIEWPANEON = 1073741824u,
    }

    [Flags]
    private enum DisplayNameKind : uint {
        SIGDN_FILESYSPATH = 2147844096u,
    }

    /// <summary>Raise folder-picking window.</summary>
    public DialogResult ShowDialog(IWin32Window hwnd) {
        // Without an owner, the calling thread's active window becomes the parent, and that handle
        // may be zero.
        System.IntPtr windowHandle = hwnd != null ? hwnd.Handle : GetActiveWindow();

        FolderPicker.IFileOpenDialog dialog = (FolderPicker.IFileOpenDialog)new FolderPicker.FileOpenDialog();
        try {
            // A null or empty path keeps the dialog's default start folder. A path rejected by
            // SHILCreateFromPath or SHCreateShellItem is skipped the same way instead of failing
            // the call.
            if (!string.IsNullOrEmpty(this.GetPath())) {
                uint inout = 0;

                System.IntPtr pPidl;
                int hr = SHILCreateFromPath(this.GetPath(), out pPidl, ref inout);
                if (hr == 0) {
                    FolderPicker.IShellItem folder;
                    hr = SHCreateShellItem(System.IntPtr.Zero, System.IntPtr.Zero, pPidl, out folder);
                    if (hr == 0) {
                        dialog.SetFolder(folder);
                    }

                    // The shell allocates the PIDL with the COM task allocator, so it is freed
                    // here whether or not the shell item was created.
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pPidl);
                }
            }

            FileOpenOptions options;
            // Reading the current options first and OR-ing in the two flags keeps whatever options
            // the dialog already has.
            dialog.GetOptions(out options);
            dialog.SetOptions(options | FolderPicker.FileOpenOptions.FOS_PICKFOLDERS | FolderPicker.FileOpenOptions.FOS_FORCEFILESYSTEM);
            uint result = dialog.Show(windowHandle);
            // Cancellation returns without touching the stored path, and any other nonzero HRESULT
            // maps to Abort.
            if (result == /*ERROR_CANCELLED*/0x800704C7u) return DialogResult.Cancel;
            if (result != 0) return DialogResult.Abort;

            FolderPicker.IShellItem item;
            dialog.GetResult(out item);
            string path;
            // The selection is read as a file-system path, which then replaces the stored path.
            item.GetDisplayName(FolderPicker.DisplayNameKind.SIGDN_FILESYSPATH, out path);
            SetPath(path);

            return DialogResult.OK;
        } finally {
            // Releasing in finally frees the dialog on every return path, including Cancel, Abort
            // and exceptions from the interop calls.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(dialog);
        }
    }
}
