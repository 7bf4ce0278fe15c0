/*
 * Decides whether a menu shortcut pressed in one control should be handled by a menu belonging to
 * another. It compares the top-level windows of both after following any pass-through redirection.
 */
namespace  Ralrinia.DevSuite.Components
    {
    internal class QMenuKeyRedirector
        {
        internal static bool isRedirectorTarget(System.Windows.Forms.Control target, System.Windows.Forms.Control source, Components.QShortcutScope shortcutScope)
            {
            if(shortcutScope == Components.QShortcutScope.Application)
                {
                return true;
                }

            return isRedirectorTarget(target, source);
            }

        internal static bool isRedirectorTarget(System.Windows.Forms.Control target, System.Windows.Forms.Control source)
            {
            // A null source always matches.
            if(source == null)
                {
                return true;
                }

            System.Windows.Forms.Control targetTopLevel = getPassedToControl(target);

            System.Windows.Forms.Control sourceTopLevel = getPassedToControl(source);

            return(targetTopLevel == sourceTopLevel);
            }

        /// <summary>
        /// Resolves a control to the window its keys count for: its top-level control, or the
        /// control itself when it has none. When that window implements IQMenuKeyPassThrough, its
        /// PassToControl is resolved in turn. Example: a tool window implementing the interface,
        /// with PassToControl set to a control on the main form, resolves to the main form, so its
        /// keys match that form's menus.
        /// </summary>
        private static System.Windows.Forms.Control getPassedToControl(System.Windows.Forms.Control control)
            {
            System.Windows.Forms.Control topLevel = control.TopLevelControl;
            
            if(topLevel == null)
                {
                topLevel = control;
                }

            Components.IQMenuKeyPassThrough keypass = topLevel as Components.IQMenuKeyPassThrough;

            if(keypass != null)
                {
                return getPassedToControl(keypass.PassToControl); 
                }

            return topLevel;
            }
        }
    }
