/*
 * Shows a standard message box centred over an owner window and kept inside the working area of
 * that window's monitor. The static Show creates an instance holding the owner. That instance's
 * private Show installs a CBT hook limited to the calling thread and then calls MessageBox.Show.
 * When the box is about to be activated, HookProc reads both window rectangles, computes a centred
 * and clamped position, moves the box without resizing it and removes the hook. The hook handle
 * field is shared by the two methods, so the hook must be set before the box appears.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace CreateSpreadPageCS
{
	/// <summary>
	/// MsgBoxExクラスによるMessageBoxの表示
	/// </summary>
	internal class MsgBoxEx
	{
		//必要なライブラリ
		[DllImport("user32.dll")]
		private static extern IntPtr GetWindowLong(IntPtr hWnd, int nIndex);	//ウィンドウ情報を取得
		[DllImport("kernel32.dll")]
		private static extern IntPtr GetCurrentThreadId();	//スレッドIDを取得
		[DllImport("user32.dll")]
		private static extern IntPtr SetWindowsHookEx(int idHook, HOOKPROC lpfn, IntPtr hInstance, IntPtr threadId);	//フックプロシージャを設置
		[DllImport("user32.dll")]
		private static extern bool UnhookWindowsHookEx(IntPtr hHook);	//フックプロシージャを除去
		[DllImport("user32.dll")]
		private static extern IntPtr CallNextHookEx(IntPtr hHook, int nCode, IntPtr wParam, IntPtr lParam);	//次のフックプロシージャの呼び出し
		[DllImport("user32.dll")]
		private static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter,	//ウィンドウの再配置
			int X, int Y, int cx, int cy, uint uFlags);
		[DllImport("user32.dll")]
		private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);	//RECT構造体を取得

		//ウィンドウプロシージャの定義
		private delegate IntPtr HOOKPROC(int nCode, IntPtr wParam, IntPtr lParam);
		private const int GWL_HINSTANCE = -6;
		private const int WH_CBT = 5;
		private const int HCBT_ACTIVATE = 5;
		private const int SWP_NOSIZE = 0x1;
		private const int SWP_NOZORDER = 0x4;
		private const int SWP_NOACTIVATE = 0x10;

		/// <summary>
		/// MessageBoxを表示する。
		/// </summary>
		/// <param name="owner">親ウィンドウ</param>
		/// <param name="msg">本文</param>
		/// <param name="caption">タイトル</param>
		/// <param name="button">ボタンの種類</param>
		/// <param name="icon">アイコンの種類</param>
		/// <returns>クリックされたボタンの種類</returns>
		public static DialogResult Show(IWin32Window owner, string msg, string caption, MessageBoxButtons button, MessageBoxIcon icon)
		{
			//オブジェクトを作成する
			MsgBoxEx oMsgBoxEx = new MsgBoxEx(owner);
			// A fresh instance per call keeps each box's hook handle separate.
			return oMsgBoxEx.Show(msg, caption, button, icon);
		}

		private IWin32Window ownerWindow = null;
		private IntPtr hHook = IntPtr.Zero;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="window">親ウィンドウ</param>
		public MsgBoxEx(IWin32Window window)
		{
			ownerWindow = window;
		}

		/// <summary>
		/// MessageBoxを表示する。
		/// </summary>
		/// <param name="msg">本文</param>
		/// <param name="caption">タイトル</param>
		/// <param name="button">ボタンの種類</param>
		/// <param name="icon">アイコンの種類</param>
		/// <returns>クリックされたボタンの種類</returns>
		private DialogResult Show(string msg, string caption, MessageBoxButtons button, MessageBoxIcon icon)
		{
			//スレッドIDと親ウィンドウのインスタンスハンドルを得る
			IntPtr hInstance = GetWindowLong(ownerWindow.Handle, GWL_HINSTANCE);
			IntPtr threadId = GetCurrentThreadId();

			//フックプロシージャを設置
			HOOKPROC hookProc = HookProc;
			// Limiting the hook to this thread means only windows activated on the UI thread that
			// shows the box reach HookProc.
			hHook = SetWindowsHookEx(WH_CBT, hookProc, hInstance, threadId);

			//表示
			DialogResult result = MessageBox.Show(ownerWindow, msg, caption, button, icon);
			// Native code holds only a pointer to the delegate, so it is kept alive until the box closes.
			GC.KeepAlive(hookProc);
			return result;
		}

		//--- フックプロシージャの定義 ----------------------
		private IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam)
		{
			// For an activation, wParam is the handle of the window being activated; the first one
			// after installing the hook is taken to be the message box.
			if (nCode == HCBT_ACTIVATE)
			{
				//親ウィンドウの矩形を取得
				RECT rectOwner = new RECT(0, 0, 0, 0);
				GetWindowRect(ownerWindow.Handle, out rectOwner);

				//メッセージボックスの矩形を取得
				RECT rectMsgBox = new RECT(0, 0, 0, 0);
				GetWindowRect(wParam, out rectMsgBox);

				//メッセージボックスの位置を親ウィンドウの中央に調整
				int left = rectOwner.Left + (rectOwner.Width - rectMsgBox.Width) / 2;
				int top = rectOwner.Top + (rectOwner.Height - rectMsgBox.Height) / 2;

				//親ウィンドウの位置からモニタを認識しメッセージボックスが画面外へ出てしまう場合は画面内に配置するように調整
				Rectangle rectWindow = new Rectangle(rectOwner.Left, rectOwner.Top, rectOwner.Width, rectOwner.Height);
				Rectangle rectScreen = Screen.GetWorkingArea(rectWindow);

				// The right-edge check runs after the left one, so a box wider than the working
				// area ends up aligned to its right edge. Example: a computed left of 1700 with
				// width 300 against a right edge of 1920 becomes 1620.
				if (left < rectScreen.Left)
					left = rectScreen.Left;
				if (left + rectMsgBox.Width > rectScreen.Right)
					left = rectScreen.Right - rectMsgBox.Width;
				if (top < rectScreen.Top)
					top = rectScreen.Top;
				if (top + rectMsgBox.Height > rectScreen.Bottom)
					top = rectScreen.Bottom - rectMsgBox.Height;

				//ウィンドウを移動
				SetWindowPos(wParam, 0, left, top, 0, 0, SWP_NOSIZE | SWP_NOZORDER | SWP_NOACTIVATE);

				//次のフックプロシージャを呼び出した後に、
				//フックプロシージャを除去して戻る
				IntPtr ret = CallNextHookEx(hHook, nCode, wParam, lParam);
				// Removing the hook after the first activation keeps later activations from being
				// repositioned; the handle is cleared so it is not reused.
				UnhookWindowsHookEx(hHook);
				hHook = IntPtr.Zero;

				return ret;
			}
			else
			{
				//通常は次のフックプロシージャをそのまま呼び出して戻る
				return CallNextHookEx(hHook, nCode, wParam, lParam);
			}
		}

		//--- ネイティブのRECT構造体の定義 ------------------
		private struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;

			//コンストラクタ
			public RECT(int left, int top, int right, int bottom)
			{
				this.Left = left;
				this.Top = top;
				this.Right = right;
				this.Bottom = bottom;
			}

			//ヘルパメソッドを追加
			public int Width
			{
				get { return this.Right - this.Left; }
			}

			public int Height
			{
				get { return this.Bottom - this.Top; }
			}
		}

	}

}
