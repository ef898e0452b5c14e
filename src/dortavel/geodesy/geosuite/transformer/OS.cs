using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite.transformer
{
	/// <summary>
	/// Operating system helpers for the message boxes of Output.
	/// </summary>
	public static class OS
	{
		public static bool IsWindows()
		{
			return Environment.OSVersion.Platform == PlatformID.Win32NT;
		}

		[DllImport("user32.dll")]
		public static extern bool IsWindowVisible(IntPtr hWnd);

		/// <summary>
		/// Centres the next dialog of this thread (the message box) on its owner: on Windows through
		/// a window hook that moves the dialog when it opens and then removes itself. Other systems
		/// have no such hook, so there the box keeps the place the toolkit gives it.
		/// </summary>
		public sealed class DialogCenteringService : IDisposable
		{
			private const int WH_CALLWNDPROCRET = 12;
			private const int WM_INITDIALOG = 0x0110;

			private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

			[StructLayout(LayoutKind.Sequential)]
			private struct CWPRETSTRUCT { public IntPtr lResult; public IntPtr lParam; public IntPtr wParam; public uint message; public IntPtr hwnd; }

			[StructLayout(LayoutKind.Sequential)]
			private struct RECT { public int Left; public int Top; public int Right; public int Bottom; }

			[DllImport("user32.dll")]
			private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);
			[DllImport("user32.dll")]
			private static extern bool UnhookWindowsHookEx(IntPtr hhk);
			[DllImport("user32.dll")]
			private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);
			[DllImport("user32.dll")]
			private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);
			[DllImport("user32.dll")]
			private static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);
			[DllImport("kernel32.dll")]
			private static extern int GetCurrentThreadId();

			private readonly IWin32Window _owner;
			private readonly HookProc _hookProc;
			private IntPtr _hook = IntPtr.Zero;

			public DialogCenteringService(IWin32Window owner)
			{
				_owner = owner;
				if (!IsWindows())
					return;
				_hookProc = DialogHookProc;
				_hook = SetWindowsHookEx(WH_CALLWNDPROCRET, _hookProc, IntPtr.Zero, GetCurrentThreadId());
			}

			private IntPtr DialogHookProc(int nCode, IntPtr wParam, IntPtr lParam)
			{
				IntPtr hook = _hook;
				if (nCode >= 0)
				{
					CWPRETSTRUCT msg = (CWPRETSTRUCT)Marshal.PtrToStructure(lParam, typeof(CWPRETSTRUCT));
					if (msg.message == WM_INITDIALOG)
					{
						RECT dialog, owner;
						if (GetWindowRect(msg.hwnd, out dialog) && GetWindowRect(_owner.Handle, out owner))
						{
							int width = dialog.Right - dialog.Left;
							int height = dialog.Bottom - dialog.Top;
							MoveWindow(msg.hwnd, owner.Left + (owner.Right - owner.Left - width) / 2, owner.Top + (owner.Bottom - owner.Top - height) / 2, width, height, true);
						}
						Dispose();
					}
				}
				return CallNextHookEx(hook, nCode, wParam, lParam);
			}

			public void Dispose()
			{
				if (_hook != IntPtr.Zero)
				{
					UnhookWindowsHookEx(_hook);
					_hook = IntPtr.Zero;
				}
			}
		}
	}
}
