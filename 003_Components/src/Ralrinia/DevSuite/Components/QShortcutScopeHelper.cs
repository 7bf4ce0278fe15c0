/*
 * Decides whether a shortcut raised from one control applies to another by comparing the top-level
 * controls that each one resolves to. Resolution climbs to TopLevelControl. When that control
 * implements IQMenuKeyPassThrough, resolution continues recursively from its PassToControl, so a
 * top-level control that passes keys on counts as the one it passes them to.
 */
namespace Ralrinia.DevSuite.Components
{
    #region Using Directives

    using System.Windows.Forms;

    #endregion

    internal class QShortcutScopeHelper
    {
        internal static bool IsWithinSameApplicationScope(Control parent1, Control parent2, QShortcutScope scope)
        {
            // Application scope matches everywhere; any other scope requires both controls to
            // resolve to the same form.
            return (
                scope == QShortcutScope.Application ||
                IsWithinSameForm(parent1, parent2)
                );
        }

        internal static bool IsWithinSameForm(Control parent1, Control parent2)
        {
            // A null second control counts as a match.
            if (parent2 == null)
                return true;
            // Ok, get a hold on the main parents
            Control topLevel1 = TraverseControlHierarchy(parent1);
            Control topLevel2 = TraverseControlHierarchy(parent2);
            return topLevel1 == topLevel2;
        }

        private static Control TraverseControlHierarchy(Control control)
        {
            // Jump to the top of the source
            Control parent = control.TopLevelControl;
            // An unparented control that is not top-level itself has a null TopLevelControl, so
            // the control itself is used.
            if (parent == null)
            {
                parent = control;
            }

            // What if this form is part of a container menu?
            IQMenuKeyPassThrough passThrough = parent as IQMenuKeyPassThrough;
            if (passThrough != null)
            {
                return TraverseControlHierarchy(passThrough.PassToControl);
            }
            return parent;
        }
    }
}
