/*
 * Wraps a Win32 keyboard hook that reports key presses and releases to an IQKeyboardHookClient.
 * Attach installs either a hook on the current thread or, when GlobalHook is set, a low-level hook
 * that sees keyboard input system-wide. Detach removes it, and Attached reports whether the handle
 * is non-zero. Every hook call goes through HookProc, which lets HandleKey decode the key for the
 * client. The client's two flags then decide whether to chain to the next hook and whether to
 * block the key. Dispose and the finalizer both detach.
 */
namespace  Ralrinia.DevSuite.Components
    {
    internal class QKeyboardHook : System.IDisposable
        {
        private const int WH_KEYBOARD = 2;
        private const int WH_KEYBOARD_LL = 13;
        private const int HC_ACTION = 0;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;
        private const int KEY_TRANSITION_FLAG = 0x8000;

        private System.IntPtr hookHandle = System.IntPtr.Zero;
        
        /// <summary>
        /// The delegate handed to SetWindowsHookEx is kept in this field for the object's lifetime,
        /// so it is not collected while the native hook still calls it.
        /// </summary>
        private Components.NativeMethods.Callback hookCallback;

        private bool globalHook;

        private Components.IQKeyboardHookClient client;

        public QKeyboardHook(Components.IQKeyboardHookClient client)
            {
            this.hookCallback = new Components.NativeMethods.Callback(this.HookProc);

            this.client = client;
            }

        public bool Attached
            {
            get
                {
                return(this.hookHandle != System.IntPtr.Zero);
                }
            set
                {
                if(value)
                    {
                    this.Attach();
                    }
                else
                    {
                    this.Detach();
                    }
                }
            }

        public bool GlobalHook
            {
            set
                {
                // Changing the hook kind while attached detaches and reattaches, so the live hook
                // always matches the flag. While detached, only the flag changes, and it takes
                // effect on the next Attach.
                if(this.globalHook != value)
                    {
                    if(this.Attached)
                        {
                        this.Attached = false;

                        this.globalHook = value;

                        this.Attached = true;
                        }
                    else
                        {
                        this.globalHook = value;
                        }
                    }
                }
            }

        private void Attach()
            {
            // Attach and Detach lock on this instance, so concurrent calls cannot install two
            // hooks or unhook one twice.
            lock(this)
                {
                if(!this.Attached)
                    {
                    if(this.globalHook)
                        {
                        // The low-level hook runs for all threads (thread id 0) and is given a
                        // module handle, here that of the executing assembly's first module.
                        this.hookHandle = Components.NativeMethods.SetWindowsHookEx(WH_KEYBOARD_LL, this.hookCallback, System.Runtime.InteropServices.Marshal.GetHINSTANCE(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0]), 0);
                        }
                    else
                        {
                        // The thread hook gets no module and the current thread id, so it sees
                        // only keys for this thread's message queue. If SetWindowsHookEx fails it
                        // returns zero, and Attached stays false.
                        this.hookHandle = Components.NativeMethods.SetWindowsHookEx(WH_KEYBOARD, this.hookCallback, System.IntPtr.Zero, Components.NativeMethods.GetCurrentThreadId());
                        }
                    }
                }		  
            }
        
        private void Detach()
            {
            lock(this)
                {
                if(this.Attached)
                    {
                    Components.NativeMethods.UnhookWindowsHookEx(this.hookHandle);

                    this.hookHandle = System.IntPtr.Zero;
                    }
                }
            }
        
        private System.IntPtr HookProc(int code, System.IntPtr wParam, System.IntPtr lParam)
            {
            bool keyboardIsConsumed = false;

            bool hookChained = true;

            System.IntPtr returnValue = new System.IntPtr(0);

            // Only HC_ACTION reaches the client. Other codes skip it but are still chained,
            // because hookChained stays true.
            if(code == HC_ACTION)
                {
                this.HandleKey(wParam, lParam, ref keyboardIsConsumed, ref hookChained);
                }

            // The client can clear hookChained to keep later hooks from seeing the key. Even a
            // consumed key is still chained unless the client also clears hookChained.
            if(hookChained)
                {
                returnValue = Components.NativeMethods.CallNextHookEx(this.hookHandle, code, wParam, lParam);
                }

            // A non-zero return tells Windows the key was handled and keeps it from the target
            // window; otherwise the next hook's answer is returned.
            if(keyboardIsConsumed)
                {
                return new System.IntPtr(1);
                }
            else
                {
                return returnValue;
                }
            }

        private void HandleKey(System.IntPtr wParam, System.IntPtr lParam, ref bool keyboardIsConsumed, ref bool hookChained)
            {
            if(this.client != null)
                {
                if(!this.globalHook)
                    {
                    // For a thread hook, wParam is the virtual-key code and bit 31 of lParam is
                    // the transition state; HiWord takes the top 16 bits, where that bit is
                    // 0x8000. Example: lParam 0xC01E0001 gives HiWord 0xC01E, which has 0x8000
                    // set, so it counts as a key-up. The unchecked cast keeps the low 32 bits in
                    // 64-bit processes.
                    int state = QWin32Helper.HiWord(unchecked((int)lParam.ToInt64()));
                    
                    bool isKeyUp = ((state & KEY_TRANSITION_FLAG) == KEY_TRANSITION_FLAG);
                    
                    if(isKeyUp)
                        {
                        this.client.HandleKeyUp((System.Windows.Forms.Keys)wParam.ToInt32(), ref keyboardIsConsumed, ref hookChained);
                        }
                    else
                        {
                        this.client.HandleKeyDown((System.Windows.Forms.Keys)wParam.ToInt32(), ref keyboardIsConsumed, ref hookChained);
                        }

                    return;
                    }

                // For the low-level hook, lParam points to a KBDLLHOOKSTRUCT and wParam holds the
                // message id. Other message ids leave both flags at their defaults.
                Components.NativeMethods.KBDLLHOOKSTRUCT hookInfo = (Components.NativeMethods.KBDLLHOOKSTRUCT)System.Runtime.InteropServices.Marshal.PtrToStructure(lParam, typeof(Components.NativeMethods.KBDLLHOOKSTRUCT));

                switch (wParam.ToInt32())
                    {
                    case WM_KEYDOWN:
                    case WM_SYSKEYDOWN:
                        this.client.HandleKeyDown((System.Windows.Forms.Keys)hookInfo.vkCode, ref keyboardIsConsumed, ref hookChained);
                        break;
                        
                    case WM_KEYUP:
                    case WM_SYSKEYUP:
                        this.client.HandleKeyUp((System.Windows.Forms.Keys)hookInfo.vkCode, ref keyboardIsConsumed, ref hookChained);
                        break;
                    }
                }
            }
        
        /// <summary>
        /// Both the Dispose path and the finalizer unhook, because the hook stays installed until
        /// it is unhooked.
        /// </summary>
        protected virtual void Dispose(bool disposing)
            {
            this.Detach();
            }
            
        public void Dispose()
            {
            this.Dispose(true);
            
            // After an explicit Dispose the finalizer is not needed, so it is suppressed.
            System.GC.SuppressFinalize(this);
            }
        
        ~QKeyboardHook()
            {
            this.Dispose(false);
            }
        }
    }
