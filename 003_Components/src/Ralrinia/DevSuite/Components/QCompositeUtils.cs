/*
 * Static helpers for composite controls that work on trees of IQPart objects. They map activation
 * types to key manager key types and back, and find the item to activate from a shortcut, a hit
 * point or keyboard navigation. They also push mouse, scroll, visibility, enabled, state-clearing
 * and clone calls down the part tree. Navigation uses the filter's PartVisibilitySelection to skip
 * hidden branches, and it orders siblings by alignment group, not by index alone. The three
 * CheckMousePosition overloads handle mouse down, up and move. Each recurses through ContentObject
 * and keeps flags per sibling level that limit how many siblings turn hot or pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Diagnostics.CodeAnalysis;

namespace Ralrinia.DevSuite.Components
{
	internal class QCompositeUtils
	{
		/// <summary>
		/// Mouse, None and any value not listed map to None. The mapping cannot be reversed for
		/// Mouse, because ConvertActionKeyType turns None back into None.
		/// </summary>
		internal static QAdvancedProcessKeyManagerKeyType ConvertActivationType( QCompositeActivationType type )
		{
			switch (type)
			{
				case QCompositeActivationType.Keyboard:
					return QAdvancedProcessKeyManagerKeyType.KeyboardKeys;
				case QCompositeActivationType.Hotkey:
					return QAdvancedProcessKeyManagerKeyType.HotkeyKeys;
				case QCompositeActivationType.Shortcut:
					return QAdvancedProcessKeyManagerKeyType.ShortcutKeys;
				default:
				case QCompositeActivationType.None:
				case QCompositeActivationType.Mouse:
					return QAdvancedProcessKeyManagerKeyType.None;
			}
		}
		internal static QCompositeActivationType ConvertActionKeyType( QAdvancedProcessKeyManagerKeyType type )
		{
			switch (type)
			{
				case QAdvancedProcessKeyManagerKeyType.KeyboardKeys:  
					return QCompositeActivationType.Keyboard;
				case QAdvancedProcessKeyManagerKeyType.HotkeyKeys:
					return QCompositeActivationType.Hotkey;
				case QAdvancedProcessKeyManagerKeyType.ShortcutKeys:
					return QCompositeActivationType.Shortcut;
				default:
				case QAdvancedProcessKeyManagerKeyType.None:
					return QCompositeActivationType.None;
			}
		}

		/// <summary>
		/// Only Keyboard and Hotkey count, so Shortcut and Mouse activations return false.
		/// </summary>
		internal static bool IsKeyboardAction( QCompositeActivationType keyType )
		{
			switch(keyType)
			{
				case QCompositeActivationType.Keyboard:
				case QCompositeActivationType.Hotkey:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Walks the top-level parts in order and activates the first item that matches keyData
		/// through GetActivatableItem, descending into child items. If nothing matches it returns
		/// false and the out flag stays false.
		/// </summary>
		internal static bool ProcessShortcut( IQPartCollection parts, Keys keyData, out bool suppressSystemShortcutHandling )
		{
			suppressSystemShortcutHandling = false;

			// The item must be visible and enabled, and its ancestors must be enabled too, through
			// the filter's PartVisibilitySelection.
			QCompositeNavigationFilter filter = new QCompositeNavigationFilter(QCompositeNavigationFilterOptions.ShortcutOrAccessKey | QCompositeNavigationFilterOptions.Visible | QCompositeNavigationFilterOptions.Enabled, keyData);
			for( int i = 0; i < parts.Count; i++)
			{
				QCompositeItemBase item = GetActivatableItem( parts[i], true, filter );
				if ((object)item != null)
				{
					item.Activate( QCompositeItemActivationOptions.Activate, QCompositeActivationType.Shortcut);
					QCompositeItem compositeItem = item as QCompositeItem;
					// Items that are not QCompositeItem always suppress system handling. A
					// QCompositeItem decides through SuppressShortcutToSystem.
					suppressSystemShortcutHandling = (object)compositeItem == null ? true : compositeItem.SuppressShortcutToSystem;
					// The first match ends the search, so a later item with the same key is not
					// activated.
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Attaches the mouse leave handler to the real window under the mouse
		/// when that window is another control than the given one.
		/// </summary>
		public static bool InstallMouseLeaveForControlBeingDisplaced( Control comparingControl, EventHandler mouseLeave)
		{
			IntPtr windowHandle;
			Point point = Control.MousePosition;
			// The method returns true only when a handler was actually attached. Each successful
			// call adds one more subscription to that control's MouseLeave event.
			if (QRealWindowFromPoint.Check( comparingControl, point, out windowHandle ))
			{
				Control realWindow = QRealWindowFromPoint.GetControl( windowHandle );
				if (realWindow != null && realWindow != comparingControl)
				{
					realWindow.MouseLeave += mouseLeave;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Walks up from obj, including obj itself, and returns the nearest QCompositeItem.
		/// Reaching part stops the walk with null, so part and anything above it are never
		/// returned. A non-IQPart obj also gives null.
		/// </summary>
		internal static QCompositeItem FindCompositeItemFromParentHierarchy( object obj, IQPart part)
		{
			IQPart currentPart = obj as IQPart;
			while (currentPart != null)
			{
				if (currentPart == part)
					break;

				if (currentPart is QCompositeItem)
					return (QCompositeItem)currentPart;

				currentPart = currentPart.ParentPart;
			}
			return null;
		}

		/// <summary>
		/// Checks the part and each ancestor in turn. Parts that are not items are passed through
		/// without a check, and a null part or the end of the chain counts as enabled. The first
		/// item that fails IsAccessible makes the result false.
		/// </summary>
		internal static bool IsRecursivelyEnabled( IQPart part, QPartVisibilitySelectionTypes selection )
		{
			if (part == null)
				return true;
			
			QCompositeItemBase item = part as QCompositeItemBase;
			if (item != null)
			{
				if (!item.IsAccessible(selection))
					return false;
			}

			return IsRecursivelyEnabled( part.ParentPart, selection );
		}


		/// <summary>
		/// Depth-first search for the first item that matches the filter. A part is tested itself,
		/// and its Parts searched, only when its Parts collection is non-null. It is tested before
		/// its children, and those children are searched only if the part is visible under the
		/// filter. When goIntoChildren is true, a QCompositeItem's ChildItems are searched
		/// afterwards, and this step does not depend on the visibility test.
		/// </summary>
		internal static QCompositeItemBase GetActivatableItem( IQPart part, bool goIntoChildren, QCompositeNavigationFilter filter )
		{
			if (part == null)
				return null;

			if (part.Parts != null)
			{
				QCompositeItemBase item = part as QCompositeItemBase;
				if (item != null && item.MatchesNavigationFilter(filter))
					return item;

				if (part.IsVisible(filter.PartVisibilitySelection))
				{
					for (int i = 0; i < part.Parts.Count; i++)
					{
						IQPart childPart = part.Parts[i];
						QCompositeItemBase foundItem = GetActivatableItem(childPart, goIntoChildren, filter);
						if (foundItem != null)
							return foundItem;
					}
				}
			}

			if (goIntoChildren)
			{
				QCompositeItem compositeItem = part as QCompositeItem;
				if (compositeItem != null && compositeItem.HasChildItems)
				{
					for (int i = 0; i < compositeItem.ChildItems.Count; i++)
					{
						IQPart childPart = compositeItem.ChildItems[i];
						QCompositeItemBase foundItem = GetActivatableItem(childPart, goIntoChildren, filter);
						if (foundItem != null)
							return foundItem;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Finds the next item after or before currentPart in navigation order, with inPart as the
		/// point to resume from. The search tries inPart's descendants first, then inPart's later
		/// siblings and their subtrees. It then climbs to each ancestor and tries that ancestor's
		/// later siblings.
		/// </summary>
		internal static QCompositeItemBase GetNextVisitableItem( IQPart currentPart, IQPart inPart, QCompositeNavigationFilter filter, bool forward, bool canRepeat )
		{
			// With no resume point the search runs inside currentPart. canRepeat is cleared so the
			// wrap-around call below cannot repeat again.
			if (inPart == null)
			{
				inPart = currentPart;
				canRepeat = false;
			}

			QCompositeItemBase item = GetNextVisitableDescendant(inPart, filter, forward);
			if ((object)item != null)
				return item;

			IQPart part = inPart;
			IQPart siblingPart = inPart;

			while (part != null)
			{
				siblingPart = GetNextNavigatableSibling(siblingPart, forward);
				while (siblingPart != null)
				{
					if (siblingPart.IsVisible(filter.PartVisibilitySelection))
					{
						QCompositeItemBase result = siblingPart as QCompositeItemBase;
						if (result != null && result.MatchesNavigationFilter(filter))
							return result;

						QCompositeItemBase descendantActivatible = GetNextVisitableDescendant(siblingPart, filter, forward);
						if (descendantActivatible != null)
							return descendantActivatible;
					}

					siblingPart = GetNextNavigatableSibling(siblingPart, forward);
				}

				// The climb stops at currentPart, so the search does not leave it. If currentPart
				// is not an ancestor of inPart, the climb goes on to the root.
				if (part == currentPart)
					break;

				part = part.ParentPart;
				// The ancestor itself becomes the start point, so the next pass looks at its
				// siblings and does not revisit its children.
				siblingPart = part;
			}

			// Wrap-around does one more pass inside currentPart from its first descendant. That
			// call has inPart null, so canRepeat turns false and the recursion ends after it.
			if (canRepeat)
				return GetNextVisitableItem(currentPart, null, filter, forward, false);
			return null;
		}
		/// <summary>
		/// Visits the children of part in navigation order. It starts from
		/// GetFirstNavigatableDescendant and follows GetNextNavigatableSibling. It returns the
		/// first visible matching item and goes depth-first into visible children that do not
		/// match. A hidden child is skipped with its whole subtree.
		/// </summary>
		private static QCompositeItemBase GetNextVisitableDescendant( IQPart part, QCompositeNavigationFilter filter, bool forward )
		{
			if (part == null)
				return null;

			if (part.Parts == null)
				return null;

			IQPart childPart = GetFirstNavigatableDescendant(part, forward);

			while (childPart != null)
			{
				if (childPart.IsVisible(filter.PartVisibilitySelection))
				{
					QCompositeItemBase item = childPart as QCompositeItemBase;
					if (item != null && item.MatchesNavigationFilter(filter))
						return item;

					item = GetNextVisitableDescendant(childPart, filter, forward);
					if (item != null)
						return item;
				} 
	
				childPart = GetNextNavigatableSibling(childPart, forward);
			}

			return null;
		}
		/// <summary>
		/// Picks the first child in navigation order: the lowest alignment value along the parent's
		/// layout direction going forward, or the highest going backward. The comparison is strict,
		/// so a tie keeps the first index scanned. For example, forward over alignments 1, 0, 0
		/// picks index 1, and backward over 0, 2, 2 picks index 2. An empty Parts gives null.
		/// </summary>
		private static IQPart GetFirstNavigatableDescendant(IQPart part, bool forward)
		{
			if (part == null)
				return null;

			if (part.Parts == null)
				return null;

			QPartDirection  layoutDirection = part.Properties.GetDirection(part);
			// -1 means nothing is chosen yet, and the first child scanned sets both values.
			int selectedAlignItemIndex = -1;
			int selectedAlignItem = -1;
			int i = forward ? 0 : part.Parts.Count - 1;
			while (i != (forward ? part.Parts.Count : -1))
			{
				IQPart child = part.Parts[i];
				int alignItem = (int) (layoutDirection == QPartDirection.Horizontal ? child.Properties.GetAlignmentHorizontal(child) : child.Properties.GetAlignmentVertical(child));

				if (selectedAlignItem < 0)
					selectedAlignItem = alignItem;
				if (selectedAlignItemIndex < 0)
					selectedAlignItemIndex = i;

				if (forward ? alignItem < selectedAlignItem : alignItem > selectedAlignItem)
				{
					selectedAlignItem = alignItem;
					selectedAlignItemIndex = i;
				}

				i += forward ? 1 : -1;
			}

			if (selectedAlignItemIndex >= 0)
				return part.Parts[selectedAlignItemIndex];
			
			return null;
		}
		/// <summary>
		/// Returns the next sibling in navigation order, where siblings are grouped by alignment
		/// along the parent's layout direction. It tries part's own group first, then later groups
		/// going forward or earlier ones going backward. It returns null when there is no parent,
		/// the parent has no Parts, or part is not among them.
		/// </summary>
		private static IQPart GetNextNavigatableSibling(IQPart part, bool forward)
		{
			if (part == null)
				return null;

			IQPart parent = part.ParentPart;

			if (parent == null || parent.Parts == null)
				return null;

			if (!parent.Parts.Contains(part))
				return null;

			QPartDirection layoutDirection = parent.Properties.GetDirection(parent);
			QPartAlignment alignment = ( layoutDirection == QPartDirection.Horizontal ? part.Properties.GetAlignmentHorizontal(part) : part.Properties.GetAlignmentVertical(part) );

			// Alignment values are bounded to 0 through 2. For example, forward from alignment 1
			// tries groups 1 then 2, and backward tries 1 then 0.
			for (int i = (int)alignment; i >= 0 && i <= 2; i += forward ? 1 : -1)
			{
				IQPart nextPart = GetNextNavigatableSibling(part, forward, layoutDirection, (QPartAlignment)i);
				if (nextPart != null)
					return nextPart;
			}

			return null;
		}
		/// <summary>
		/// Searches the parent's Parts for the next member of the nextAlignment group. Within
		/// part's own group the scan starts just past part's index. For any other group it starts
		/// at the first index going forward or the last going backward, so that group is entered at
		/// its edge.
		/// </summary>
		private static IQPart GetNextNavigatableSibling(IQPart part, bool forward, QPartDirection layoutDirection, QPartAlignment nextAlignment)
		{
			if (part == null)
				return null;

			if (part.ParentPart == null)
				return null;

			IQPart parent = part.ParentPart;

			if (parent == null || parent.Parts == null)
				return null;

			if (!parent.Parts.Contains(part))
				return null;

			int index = parent.Parts.IndexOf(part);
			QPartAlignment alignment = ( layoutDirection == QPartDirection.Horizontal ? part.Properties.GetAlignmentHorizontal(part) : part.Properties.GetAlignmentVertical(part) );
			if (index < 0)
				return null;

			index += forward ? 1 : -1;
			if (alignment != nextAlignment)
				index = forward ? 0 : parent.Parts.Count - 1;

			while (index >= 0 && index < parent.Parts.Count)
			{
				QPartAlignment compareAlignment = (layoutDirection == QPartDirection.Horizontal) ? parent.Parts[index].Properties.GetAlignmentHorizontal(part) : parent.Parts[index].Properties.GetAlignmentVertical(part);
				if (compareAlignment == nextAlignment)
					return parent.Parts[index];
				index += forward ? 1 : -1;
			}

			return null;
		}

		/// <summary>
		/// Hit-tests pt and, when it lands on startPart, prefers the first hit found among its
		/// Parts. startPart itself is returned only if no child yields an item and either the hit
		/// was ScrollArea or BoundsCustom, or the part is an item whose pressed and hot states are
		/// both True. Otherwise the result is null even though the point is inside. startPart must
		/// not be null.
		/// </summary>
		internal static QCompositeItemBase GetVisitableItem(IQPart startPart, Point pt)
		{
			QCompositeItemBase result = null;
			QPartHitTestResult hitResult = QPartHitTestResult.Nowhere;
			if ((hitResult = startPart.HitTest(pt.X, pt.Y)) != QPartHitTestResult.Nowhere)
			{
				result = QCompositeUtils.GetVisitableItem(startPart.Parts, pt);
				if (result == null)
				{
					QCompositeItemBase itemTest = startPart as QCompositeItemBase;

					// When the hit is ScrollArea or BoundsCustom but startPart is not an item,
					// itemTest is null and so is the result.
					if (hitResult == QPartHitTestResult.ScrollArea || hitResult == QPartHitTestResult.BoundsCustom ||
						(itemTest != null && itemTest.HasPressedState == QTristateBool.True && itemTest.HasHotState == QTristateBool.True))
						result = itemTest;
				}
			}
			return result;
		}

		/// <summary>
		/// The first part in collection order that yields an item wins, so earlier parts take
		/// priority over later overlapping ones.
		/// </summary>
		internal static QCompositeItemBase GetVisitableItem(IQPartCollection parts, Point pt)
		{
			if (parts == null)
				return null;

			for (int i = 0; i < parts.Count; i++)
			{
				IQPart part = parts[i];
				QCompositeItemBase result = GetVisitableItem(part, pt);
				if (result != null)
					return result;
			}
			return null;
		}

		/// <summary>
		/// Starts from the parent, so part is never returned itself. The result is the nearest
		/// ancestor that implements IQCompositeItemEventRaiser.
		/// </summary>
		internal static IQCompositeItemEventRaiser GetDefaultActionHandler(IQPart part)
		{
			if (part == null)
				return null;

			IQPart parent = part.ParentPart;
			while (parent != null)
			{
				if (parent is IQCompositeItemEventRaiser)
					return (IQCompositeItemEventRaiser)parent;
	
				parent = parent.ParentPart;
			}

			return null;
		}

		/// <summary>
		/// Notifies every item in the subtree, part included, parent first and then children in
		/// Parts order. Parts that are not items pass the call on, so items below them are still
		/// reached. part must not be null.
		/// </summary>
		internal static void HandleAncestorVisibilityChanged(IQPart part)
		{
			QCompositeItemBase item = part as QCompositeItemBase;
			if (item != null)
			{
				item.HandleAncestorVisibilityChanged();
			}

			if (part.Parts != null)
			{
				for (int i = 0; i < part.Parts.Count; i++)
				{
					IQPart childPart = part.Parts[i];
					HandleAncestorVisibilityChanged(childPart);
				}
			}
		}
		/// <summary>
		/// Same traversal as HandleAncestorVisibilityChanged, used for enabled changes.
		/// </summary>
		internal static void HandleAncestorEnabledChanged(IQPart part)
		{
			QCompositeItemBase item = part as QCompositeItemBase;
			if (item != null)
			{
				item.HandleAncestorEnabledChanged();
			}

			if (part.Parts != null)
			{
				for (int i = 0; i < part.Parts.Count; i++)
				{
					IQPart childPart = part.Parts[i];
					HandleAncestorEnabledChanged(childPart);
				}
			}
		}
		/// <summary>
		/// Passes the scroll stage to every item in the subtree, parent before children. A null
		/// part ends that branch.
		/// </summary>
		internal static void HandleScrolling(IQScrollablePart scrollablePart, IQPart part,  QScrollablePartScrollStage stage)
		{
			if (part == null)
				return;

			if (part is QCompositeItemBase)
			{
				((QCompositeItemBase)part).HandleScrollingStage(scrollablePart, stage);
			}

			if (part.Parts != null)
			{
				for (int i = 0; i < part.Parts.Count; i++)
				{
					IQPart childPart = part.Parts[i];
					HandleScrolling(scrollablePart, childPart, stage);
				}
			}
		}

		/// <summary>
		/// Descent stops at the first item on each branch. The item handles its own clone link, and
		/// parts nested below it are not visited here. Parts that are not items are searched
		/// through to reach items.
		/// </summary>
		internal static void RemoveCloneLinks(IQPartCollection parts)
		{
			if (parts == null)
				return;

			for (int i = 0; i < parts.Count; i++)
			{
				IQPart part = parts[i];
				if (part is QCompositeItemBase)
				{
					((QCompositeItemBase)part).RemoveCloneLink();
				}
				else
				{
					RemoveCloneLinks(part.Parts);
				}
			}
		}
		/// <summary>
		/// Uses the same traversal as RemoveCloneLinks and stops at each item.
		/// </summary>
		internal static void MoveUnclonablesToClone(IQPartCollection parts)
		{
			if (parts == null)
				return;

			for (int i = 0; i < parts.Count; i++)
			{
				IQPart part = parts[i];
				if (part is QCompositeItemBase)
				{
					((QCompositeItemBase)part).MoveUnclonablesToClone();
				}
				else
				{
					MoveUnclonablesToClone(part.Parts);
				}
			}
		}
		/// <summary>
		/// Reaches the same items as MoveUnclonablesToClone because both stop at the same item
		/// boundaries.
		/// </summary>
		internal static void RestoreUnclonablesFromClone(IQPartCollection parts)
		{
			if (parts == null)
				return;

			for (int i = 0; i < parts.Count; i++)
			{
				IQPart part = parts[i];
				if (part is QCompositeItemBase)
				{
					((QCompositeItemBase)part).RestoreUnclonablesFromClone();
				}
				else
				{
					RestoreUnclonablesFromClone(part.Parts);
				}
			}
		}

		/// <summary>
		/// Turns off Hot and Pressed across the subtree, touching only states a part defines and
		/// passing activation type None. Children are found through ContentObject, not Parts, so
		/// only parts whose content is a part collection are descended into.
		/// </summary>
		internal static void ClearActiveStates(IQPart part)
		{
			if (part == null)
				return;

			IQItemStatesImplementation statesImplementation = part as IQItemStatesImplementation;
			if (statesImplementation != null)
			{
				if (statesImplementation.HasStatesDefined(QItemStates.Hot))
					statesImplementation.AdjustState(QItemStates.Hot, false, QCompositeActivationType.None);
				if (statesImplementation.HasStatesDefined(QItemStates.Pressed))
					statesImplementation.AdjustState(QItemStates.Pressed, false, QCompositeActivationType.None);
			}

			if (part.ContentObject is IQPartCollection)
			{
				IQPartCollection childParts = part.ContentObject as IQPartCollection;
				for (int i = 0; i < childParts.Count; i++)
				{
					ClearActiveStates(childParts[i]);
				}
			}
		}

		/// <summary>
		/// Looks up the control that owns the focused window and checks whether it lies inside
		/// container. It returns false when no control is found.
		/// </summary>
		internal static bool IsCompositeContainerWithinContainer(IQCompositeContainer container)
		{
			if (container == null)
				return false;

			IntPtr focusedWindow = NativeMethods.GetFocus();
			Control focusedControl = QRealWindowFromPoint.GetControl(focusedWindow);

			return QCompositeUtils.IsCompositeContainerWithinContainer(container, focusedControl);
		}
		/// <summary>
		/// Returns true only when toSearch, or a ParentContainer control reached from it, is
		/// container.Control. It climbs Control.Parent to the nearest IQCompositeContainer,
		/// toSearch included, and then moves to that container's ParentContainer control. Plain
		/// controls passed on the way up are not compared, and reaching a container with no
		/// ParentContainer gives false.
		/// </summary>
		internal static bool IsCompositeContainerWithinContainer(IQCompositeContainer container, Control toSearch)
		{
			if (container == null)
				return false;

			if (toSearch == null)
				return false;

			if (toSearch == container.Control)
				return true;

			IQCompositeContainer testContainer = toSearch as IQCompositeContainer;
			while (toSearch != null)
			{
				if (testContainer != null)
					break;

				toSearch = toSearch.Parent;
				testContainer = toSearch as IQCompositeContainer;
			}

			return testContainer != null && testContainer.ParentContainer != null ? IsCompositeContainerWithinContainer(container, testContainer.ParentContainer.Control) : false;
		}
		/// <summary>
		/// Mouse-down pass over the subtree. Every part under the point gets HandleMouseDown, even
		/// when it is not pressed. Per sibling level, the isMultipleHot flag lets only the first
		/// hit part with a Pressed state be pressed, unless AllowMultiplePressedSiblings is set.
		/// </summary>
		internal static void CheckMousePosition(QComposite comp, IQPart part, MouseEventArgs e, ref bool isMultipleHot)
		{
			if (part == null)
				return;

			IQItemStatesImplementation itemStatesInterface = part as IQItemStatesImplementation;
			IQMouseHandler mouseHandler = part as IQMouseHandler;
			if (part.HitTest(e.X, e.Y) != QPartHitTestResult.Nowhere)
			{
				// Parts that are not mouse handlers count as agreeing to the press.
				bool shouldPress = mouseHandler != null ? mouseHandler.HandleMouseDown(e) : true;

				if (itemStatesInterface != null && itemStatesInterface.HasStatesDefined(QItemStates.Pressed))
				{
					if (isMultipleHot == false || (comp.AllowMultiplePressedSiblings == true))
					{
						isMultipleHot = true;
						itemStatesInterface.AdjustState(QItemStates.Pressed, true, QCompositeActivationType.Mouse);
						QCompositeItem item = part as QCompositeItem;
						if (item != null)
						{
							if (shouldPress)
							{
								// Pressing an item that is already expanded collapses it when
								// CollapsingOther agrees. The item is then stored in
								// CancelActivationForItem, so the mouse-up overload does not
								// activate it. Otherwise the press expands the item.
								if (QItemStatesHelper.IsExpanded(item.ItemState) && comp.CollapsingOther(item))
								{
									comp.CollapseItem(item, QCompositeActivationType.Mouse);
									comp.CancelActivationForItem = item;
								}
								else
								{
									comp.ExpandItem(item, QCompositeActivationType.Mouse);
								}
							}
						}
					}
				}
			}

			// Children are visited even when this part was not hit, and each child collection
			// starts with a fresh flag.
			if (part.ContentObject is IQPartCollection)
			{
				bool innerMultHot = false;
				IQPartCollection childParts = part.ContentObject as IQPartCollection;
				for (int i = 0; i < childParts.Count; i++)
				{
					CheckMousePosition(comp, childParts[i], e, ref innerMultHot);
				}
			}
		}
		/// <summary>
		/// Mouse-up pass over the subtree. Every pressed part is released wherever the pointer is.
		/// A part released under the pointer activates its item when HandleMouseUp agrees and the
		/// item is not CancelActivationForItem. Returns true if any part in the subtree was
		/// released under the pointer.
		/// </summary>
		internal static bool CheckMousePosition(QComposite comp, IQPart part, MouseEventArgs e)
		{
			bool multipleHitTest = false;
			
			bool mouseIsOver = part.HitTest(e.X, e.Y) == QPartHitTestResult.Nowhere ? false : true;			
			QCompositeItemBase item = part as QCompositeItemBase;
			IQItemStatesImplementation itemStatesInterface = part as IQItemStatesImplementation;
			IQMouseHandler mouseHandler = part as IQMouseHandler;
			// HandleMouseUp runs on every mouse handler in the subtree, whether hit or not.
			bool mouseClick = mouseHandler != null ? mouseHandler.HandleMouseUp(e) : true;

			if (itemStatesInterface != null)
			{
				if (itemStatesInterface.HasStatesDefined(QItemStates.Pressed))
				{
					if (QItemStatesHelper.IsPressed(itemStatesInterface.ItemState))
					{
						itemStatesInterface.AdjustState(QItemStates.Pressed, false, QCompositeActivationType.Mouse);
						if (mouseIsOver)
						{
							if (mouseClick && item != null && (object)comp.CancelActivationForItem != (object)item)
								item.Activate(QCompositeItemActivationOptions.Activate, QCompositeActivationType.Mouse);
							multipleHitTest = true;
						}
					}
				}
			}
			if (part.ContentObject is IQPartCollection)
			{
				IQPartCollection childParts = part.ContentObject as IQPartCollection;
				for (int i = 0; i < childParts.Count; i++)
				{
					// The child call comes before the OR, so every child is still visited after a
					// hit has been found.
					multipleHitTest = CheckMousePosition(comp, childParts[i], e) ? true : multipleHitTest;
				}
			}

			return multipleHitTest;
		}

		/// <summary>
		/// Holds data for one mouse-move pass: the items under the pointer that have tooltip text
		/// or a cursor, the previous pointer position and the pressed behavior. Parts are visited
		/// parent first, so a deeper or later item overwrites an earlier one.
		/// </summary>
		internal class QDelayMousePosition
		{
			public QCompositeItemBase ToolTipItem;
			public QCompositeItemBase CursorItem;
			/// <summary>
			/// Pressed tracking in the move pass runs only when both coordinates are non-negative,
			/// so a negative value turns it off.
			/// </summary>
			public Point OldMousePosition;
			public QCompositePressedBehaviour behavior;
		}

		/// <summary>
		/// Mouse-move pass. It records tooltip and cursor items, sets Hot on the first hovered
		/// sibling per level (or on all of them when AllowMultipleHotSiblings is set) and clears it
		/// on the rest. It then updates Pressed according to mousePos.behavior and forwards the
		/// move to the part's handler.
		/// </summary>
		internal static void CheckMousePosition(QComposite comp, IQPart part, MouseEventArgs e, QDelayMousePosition mousePos, ref bool isMultipleHot, ref bool isMultiplePressed)
		{
			if (part == null)
				return;

			bool mouseIsOver = part.HitTest(e.X, e.Y) == QPartHitTestResult.Nowhere ? false : true;

			QCompositeItemBase item = part as QCompositeItemBase;
			IQItemStatesImplementation itemStatesInterface = part as IQItemStatesImplementation;
			IQMouseHandler mouseHandler = part as IQMouseHandler;
			
			if (item != null)
			{
				if (mouseIsOver && mousePos != null && !QStringUtils.IsEmpty(item.ToolTipText))
					mousePos.ToolTipItem = item;

				if (mouseIsOver && mousePos != null && item.Cursor != null)
					mousePos.CursorItem = item;
			}

			if (itemStatesInterface != null && itemStatesInterface.HasStatesDefined(QItemStates.Hot))
			{
				// always trigger hot state on IQPart because
				// QPartBase will also notify the part that the mouse has left so it can be changed back!
				if (mouseIsOver && (isMultipleHot == false || comp.AllowMultipleHotSiblings == true))
				{
					isMultipleHot = true;
					itemStatesInterface.AdjustState(QItemStates.Hot, true, QCompositeActivationType.Mouse);
				}
				else
				{
					itemStatesInterface.AdjustState(QItemStates.Hot, false, QCompositeActivationType.Mouse);
				}
			}

			if (mousePos != null && mousePos.OldMousePosition.X >= 0 && mousePos.OldMousePosition.Y >= 0 && itemStatesInterface != null)
			{
				if (itemStatesInterface.HasStatesDefined(QItemStates.Pressed))
				{
					// With MovePressedItem the press follows the pointer to the hovered part, one
					// per level unless AllowMultiplePressedSiblings is set.
					if (mousePos.behavior == QCompositePressedBehaviour.MovePressedItem)
					{
						if (mouseIsOver && (!isMultiplePressed || comp.AllowMultiplePressedSiblings == true))
						{
							isMultiplePressed = true;
							itemStatesInterface.AdjustState(QItemStates.Pressed, true, QCompositeActivationType.Mouse);
						}
						else
						{
							itemStatesInterface.AdjustState(QItemStates.Pressed, false, QCompositeActivationType.Mouse);
						}
					}
					else if (mousePos.behavior == QCompositePressedBehaviour.KeepPressedItem)
					{
						// With KeepPressedItem a part stays pressed only while it is hot and
						// contains the old position. For example, moving from A to B clears A,
						// because A is no longer hot, and B stays unpressed, because the old
						// position was not in B.
						if (QItemStatesHelper.IsHot(itemStatesInterface.ItemState) && part.HitTest(mousePos.OldMousePosition.X, mousePos.OldMousePosition.Y) != QPartHitTestResult.Nowhere
							&& (!isMultiplePressed || comp.AllowMultiplePressedSiblings == true))
						{
							isMultiplePressed = true;
							itemStatesInterface.AdjustState(QItemStates.Pressed, true, QCompositeActivationType.Mouse);
						}
						else
						{
							itemStatesInterface.AdjustState(QItemStates.Pressed, false, QCompositeActivationType.Mouse);
						}
					}
				}
			}

			if (mouseHandler != null)
			{
				mouseHandler.HandleMouseMove(e);
			}

			if (part.ContentObject is IQPartCollection)
			{
				// These flags restart for each child collection, so the one-hot and one-pressed
				// limits apply among siblings only.
				bool innerMulHot = false;
				bool innerMulPressed = false;
				IQPartCollection childParts = part.ContentObject as IQPartCollection;
				for (int i = 0; i < childParts.Count; i++)
				{
					CheckMousePosition(comp, childParts[i], e, mousePos, ref innerMulHot, ref innerMulPressed);
				}
			}
		}
	}
}
