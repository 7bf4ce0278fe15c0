/*
 * Keeps one row of toolbars in a toolbar host and lays them out along the host's main axis, which
 * is X when the host is horizontal and Y otherwise. Each toolbar carries two orderings: a position
 * index that sets its place in the row and is kept in step with list order by sorting, and a user
 * priority, where a smaller value means higher priority, that decides who gets space first.
 * PerformLayout wraps bars to, or pulls them back from, other rows through the parent collection,
 * can pin a changed bar, calls LayoutToolBars to shrink, grow and place bars by priority, and then
 * sets the row's cross size and applies bounds. QToolBarRowPosition pairs a row with a position
 * index and side, and the comparer orders toolbars by position index.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Ralrinia.DevSuite.Components {
	/// <summary>
	/// List of IQToolBar items kept in ascending ToolBarPositionIndex order, so list order and
	/// position order agree after every SortToolBars call.
	/// </summary>
	internal class QToolBarRow : CollectionBase {
		#region ToolBarRows

		/// <summary>
		/// Assigned by the owning collection and null while the row is detached; many methods below
		/// read ToolBarHost or this field without a null check, so they expect the row to be
		/// attached.
		/// </summary>
		private QToolBarRowCollection parentCollection;

		internal int ToolBarRowIndex {
			get {
				return this.toolBarRowIndex;
			}
		}

		/// <summary>
		/// Relies on the list being sorted, so the last item holds the highest index; for example,
		/// indices 0, 1 and 4 give 5. An empty row gives 0.
		/// </summary>
		internal int NextToolBarPositionIndex {
			get {
				if (this.Count != 0)
					return this[this.Count - 1].ToolBarPositionIndex + 1;

				return 0;
			}
		}

		/// <summary>
		/// With notifyCollection and a parent, the change is handed to the collection's
		/// SetToolBarRowIndex and this method writes nothing itself; otherwise the field is set
		/// directly.
		/// </summary>
		internal void SetToolBarRowIndex(int index, bool notifyCollection) {
			if (notifyCollection) {
				if (this.ParentCollection != null) {
					this.ParentCollection.SetToolBarRowIndex(this, index);
					return;
				}
			}

			this.toolBarRowIndex = index;
		}
		#endregion

		#region Children

		/// <summary>
		/// Restores list order after position indices change, which NextToolBarPositionIndex,
		/// GetPreviousVisibleToolBar and the cascade in SetToolBarPositionIndex depend on.
		/// </summary>
		internal void SortToolBars() {
			this.InnerList.Sort(0, this.Count, new QToolBarPositionIndexComparer());
		}

		/// <summary>
		/// Closes the gap a bar leaves: every bar with a higher position index moves down by one.
		/// For example, indices 0,1,2,3 with the bar at 1 become 0,1,1,2, and the bar itself keeps
		/// 1.
		/// </summary>
		private void DecrementPositionIndicesAfter(IQToolBar toolBar) {
			int i = 0;

			while (i < this.Count) {
				IQToolBar bar = this[i];

				if (bar.ToolBarPositionIndex > toolBar.ToolBarPositionIndex) {
					this[i].SetToolBarPositionIndex(this[i].ToolBarPositionIndex - 1, false);
				}

				i++;
			}
		}

		/// <summary>
		/// Moves a bar already on this row to a new position index; a bar not on the row throws.
		/// </summary>
		internal void SetToolBarPositionIndex(IQToolBar toolBar, int positionIndex) {
			if (!this.Contains(toolBar))
				throw new InvalidOperationException(QResources.GetString("QToolBarRow_ToolBarNotOnRow"));

			// Outside host initialization the move works as remove then insert: the gap is closed,
			// the bar takes the new index, and any bar that now collides is pushed up one, which
			// can cascade. During initialization the index is set as given, with no renumbering.
			if (this.ToolBarHost == null || !this.ToolBarHost.Initializing) {
				this.DecrementPositionIndicesAfter(toolBar);
				toolBar.SetToolBarPositionIndex(positionIndex, false);

				// The scan runs in the old sorted order, so collisions are met in ascending order.
				// For example, A0 B1 C2 with C moved to 0: C collides with A, so A becomes 1,
				// which collides with B, so B becomes 2, and the re-sort gives C A B.
				for (int i = 0; i < this.Count; i++) {
					if (this[i].ToolBarPositionIndex == positionIndex && this[i] != toolBar) {
						toolBar = this[i];
						positionIndex++;
						toolBar.SetToolBarPositionIndex(positionIndex, false);
					}
				}
			} else {
				toolBar.SetToolBarPositionIndex(positionIndex, false);
			}

			this.SortToolBars();
		}

		#endregion

		#region Parent ToolBarRow

		internal QToolBarRowCollection ParentCollection {
			get {
				return this.parentCollection;
			}
			set {
				this.parentCollection = value;
			}
		}

		/// <summary>
		/// Null when the row has no parent collection.
		/// </summary>
		internal QToolBarHost ToolBarHost {
			get {
				if (this.parentCollection != null)
					return this.parentCollection.ToolBarHost;

				return null;
			}
		}
		#endregion

		#region Size

		/// <summary>
		/// Start and Size give the row's extent across the main axis, which is Y for a horizontal
		/// host; GetSide treats End as the exclusive bound of that extent.
		/// </summary>
		internal int Start {
			get {
				return this.range.Start;
			}
			set {
				this.range.Start = value;
			}
		}

		internal int End {
			get {
				return this.range.End;
			}
		}

		internal int Size {
			get {
				return this.range.Size;
			}
			set {
				this.range.Size = value;
			}
		}

		/// <summary>
		/// Counts only bars that are visible and whose configuration uses the given layout type.
		/// </summary>
		internal int GetVisibleToolBarCount(QToolBarLayoutType layoutType) {
			int iTotalToolBarCount = 0;

			for (int i = 0; i < this.Count; i++) {
				if (this[i].IsVisible && this[i].ToolBarConfiguration.LayoutType == layoutType)
					iTotalToolBarCount++;
			}

			return iTotalToolBarCount;
		}

		internal int VisibleToolBarCount {
			get {
				int iTotalVisibleToolBarCount = 0;

				for (int i = 0; i < this.Count; i++) {
					if (this[i].IsVisible)
						iTotalVisibleToolBarCount++;
				}

				return iTotalVisibleToolBarCount;
			}
		}

		/// <param name="toolBar">ToolBar to search previous visible toolbar for.</param>
		/// <returns>First previous visible toolbar that is shown left or
		/// above <paramref name="toolBar"/>. Returns <c>null</c> if no such 
		/// toolbar can be found.</returns>
		internal IQToolBar GetPreviousVisibleToolBar(IQToolBar toolBar) {
			int i;

			if (toolBar == null || !this.Contains(toolBar))
				return null;

			// Steps back through list order, which is position order, and skips hidden bars; it
			// also returns null when every earlier bar is hidden.
			i = this.IndexOf(toolBar) - 1;

			while (i >= 0 && this[i].IsVisible == false)
				i--;

			if (i >= 0)
				return this[i];

			return null;
		}

		/// <summary>
		/// Among visible bars in [start, end), ascending finds the smallest priority value at or
		/// above priority and descending finds the largest at or below it. For example, values
		/// 3,1,4 with priority 2 give the bar with 3 when ascending and the bar with 1 when
		/// descending. Because the comparison is strict, the first bar in list order wins a tie.
		/// </summary>
		internal IQToolBar GetToolBarByPriority(int priority, int start, int end, bool ascending) {
			IQToolBar maxToolBar = null;
			int max = ascending ? int.MaxValue : int.MinValue;

			for (int i = start; i < end; i++) {
				if (this[i].IsVisible && ((ascending && this[i].UserPriority >= priority
					&& this[i].UserPriority < max) || (!ascending
					&& this[i].UserPriority <= priority && this[i].UserPriority > max))) {
					maxToolBar = this[i];
					max = maxToolBar.UserPriority;
				}
			}

			return maxToolBar;
		}

		/// <summary>
		/// Gives the lowest main-axis coordinate the bar may start at. Among visible bars before
		/// it, one with a smaller priority value acts as a fixed wall, and pos jumps to its
		/// proposed far edge plus margin; any other bar adds its length plus
		/// ToolBarMargin.Horizontal. Scanning toward the bar means the nearest wall resets the sum.
		/// For example, horizontal, startPosition 0, Horizontal margin 4, Left 2 and one earlier
		/// lower-priority bar 50 wide give 0+50+4+2 = 56.
		/// </summary>
		internal int GetMinimumPositionByPriority(IQToolBar toolBar, int start, int startPosition) {
			int pos = startPosition;

			if (start < 0) {
				start = 0;
			}

			// A bar not on the row gives -1, so the loop does not run and only the left margin is
			// added.
			int toolbarPosition = this.IndexOf(toolBar);

			for (int i = start; i < toolbarPosition; i++) {
				if (this[i].IsVisible) {
					if (this[i].UserPriority < toolBar.UserPriority) {
						if (this.ToolBarHost.Horizontal) {
							pos = this[i].ProposedBounds.Right
								+ this.ToolBarHost.ToolBarMargin.Right;
						}
						else {
							pos = this[i].ProposedBounds.Bottom
								+ this.ToolBarHost.ToolBarMargin.Right;
						}
					}
					else {
						if (this.ToolBarHost.Horizontal) {
							pos += this[i].ProposedBounds.Width
								+ this.ToolBarHost.ToolBarMargin.Horizontal;
						}
						else {
							pos += this[i].ProposedBounds.Height
								+ this.ToolBarHost.ToolBarMargin.Horizontal;
						}
					}
				}
			}

			pos += this.ToolBarHost.ToolBarMargin.Left;

			return pos;
		}

		/// <summary>
		/// Mirror of GetMinimumPositionByPriority: it gives the highest coordinate the bar's far
		/// edge may reach. It scans visible bars after the bar from the end back toward it, snaps
		/// to the near edge of a higher-priority wall or subtracts the length and margins of the
		/// other bars, and finally subtracts the right margin.
		/// </summary>
		internal int GetMaximumPositionByPriority(IQToolBar toolBar, int end, int endPosition) {
			int pos = endPosition;

			if (end > this.Count) {
				end = this.Count;
			}

			int toolbarPosition = this.IndexOf(toolBar);

			for (int i = end - 1; i > toolbarPosition; i--) {
				if (this[i].IsVisible) {
					if (this[i].UserPriority < toolBar.UserPriority) {
						if (this.ToolBarHost.Horizontal) {
							pos = this[i].ProposedBounds.Left
								- this.ToolBarHost.ToolBarMargin.Left;
						}
						else {
							pos = this[i].ProposedBounds.Top
								- this.ToolBarHost.ToolBarMargin.Left;
						}
					}
					else {
						if (this.ToolBarHost.Horizontal) {
							pos -= this[i].ProposedBounds.Width
								+ this.ToolBarHost.ToolBarMargin.Horizontal;
						}
						else {
							pos -= this[i].ProposedBounds.Height
								+ this.ToolBarHost.ToolBarMargin.Horizontal;
						}
					}
				}
			}

			pos -= this.ToolBarHost.ToolBarMargin.Right;

			return pos;
		}

		internal int GetMinimumLength(int start, int end) {
			return this.GetMinimumLength(start, end, null);
		}

		/// <summary>
		/// Sums, over visible bars in the clamped range [start, end), each bar's minimum length on
		/// the main axis plus ToolBarMargin.Horizontal; an empty row gives 0. addedToolBar is only
		/// passed on to each CalculateMinimumSize call and is not counted itself. For example, two
		/// bars with minimum widths 40 and 60 and margin 4 give 108.
		/// </summary>
		internal int GetMinimumLength(int start, int end, IQToolBar addedToolBar) {
			int minimumValue = 0;

			if (this.Count > 0) {
				if (start < 0) {
					start = 0;
				}

				if (end > this.Count) {
					end = this.Count;
				}

				for (int i = start; i < end; i++) {
					if (this[i].IsVisible) {
						System.Drawing.Size newSize = this[i].CalculateMinimumSize(this, addedToolBar);
						minimumValue += this.ToolBarHost.ToolBarMargin.Horizontal;

						if (this.ToolBarHost.Horizontal) {
							minimumValue += newSize.Width;
						}
						else {
							minimumValue += newSize.Height;
						}
					}
				}

				return minimumValue;
			}

			return 0;
		}

		/// <summary>
		/// Same summation as GetMinimumLength but uses each bar's RequestedSize, the upper bound
		/// that LayoutToolBars grows bars to.
		/// </summary>
		internal int GetRequestedLength(int start, int end) {
			int requestedValue = 0;

			if (this.Count > 0) {
				if (start < 0) {
					start = 0;
				}

				if (end > this.Count) {
					end = this.Count;
				}

				for (int i = start; i < end; i++) {
					if (this[i].IsVisible) {
						requestedValue += this.ToolBarHost.ToolBarMargin.Horizontal;

						if (this.ToolBarHost.Horizontal) {
							requestedValue += this[i].RequestedSize.Width;
						}
						else {
							requestedValue += this[i].RequestedSize.Height;
						}
					}
				}

				return requestedValue;
			}

			return 0;
		}

		/// <summary>
		/// Same summation using current ProposedBounds; LayoutToolBars and PerformLayout measure
		/// overflow or spare room against it.
		/// </summary>
		internal int GetProposedLength(int start, int end) {
			int proposedValue = 0;

			if (this.Count > 0) {
				if (start < 0) {
					start = 0;
				}

				if (end > this.Count) {
					end = this.Count;
				}

				for (int i = start; i < end; i++) {
					if (this[i].IsVisible) {
						proposedValue += this.ToolBarHost.ToolBarMargin.Horizontal;

						if (this.ToolBarHost.Horizontal) {
							proposedValue += this[i].ProposedBounds.Width;
						}
						else {
							proposedValue += this[i].ProposedBounds.Height;
						}
					}
				}

				return proposedValue;
			}

			return 0;
		}

		/// <summary>
		/// Fits the visible bars in [start, end) into availableSpace from startPosition in two
		/// passes: resizing by priority, then placement. It returns the length still unresolved,
		/// which is positive if bars could not shrink enough, negative if they could not grow
		/// enough, and 0 on an exact fit.
		/// </summary>
		internal int LayoutToolBars(int start, int end, int startPosition, int availableSpace) {
			if (start < 0) {
				start = 0;
			}

			if (end > this.Count) {
				end = this.Count;
			}

			// An empty range changes nothing and reports no leftover.
			if (start == end)
				return 0;

			// Determine the proposed length of all toolbars
			// including the toolbar margins.
			int size = this.GetProposedLength(start, end);

			// Determine what we have left in pixels to work
			// with. This way we are sure all toolbars will be
			// exactly the toolbar row width, regardless of
			// their orientation.
			int diffstretch = (size - availableSpace);

			// Negative values mean we need to stretch toolbars.
			bool stretch = diffstretch < 0;

			// Get the toolbar with the lowest/highest priority first.
			int requestedPriority = stretch ? 0 : int.MaxValue;

			IQToolBar toolBar;

			if (this.ToolBarHost.Horizontal) {
				// `stretch` is true when there is spare space. In that case bars are grown from
				// priority 0 upward; otherwise they are shrunk starting from the lowest priority.
				// Each step asks for the next priority beyond the one just handled.
				while (
					(toolBar = this.GetToolBarByPriority(requestedPriority, start, end, stretch)) != null) {
					// We have to be sure to move to the next priority after this one.
					requestedPriority = stretch
						? (toolBar.UserPriority + 1)
						: (toolBar.UserPriority - 1);

					if (toolBar.IsVisible) {
						/* If toolbars are too big, we're going to shrink them
						 * down to at most their minimum width. */
						if (diffstretch > 0) {
							// Each bar gives up as much of the excess as it can without going
							// below MinimumSize. For example, excess 30, width 100 and minimum 80
							// give a new width of 80 and leave excess 10 for the next bar.
							int newWidth = Math.Max(toolBar.MinimumSize.Width,
								toolBar.ProposedBounds.Width - diffstretch);

							diffstretch -= (toolBar.ProposedBounds.Width - newWidth);
							toolBar.ProposedBounds = QMath.SetWidth(
								toolBar.ProposedBounds, newWidth);
						}
						/* If toolbars are too small, we're going to stretch them
						 * up to at most their requested width. */
						else if (diffstretch < 0) {
							// diffstretch is negative here, so subtracting it adds the shortfall,
							// capped at RequestedSize. For example, shortfall -20, width 60 and
							// requested 70 give a new width of 70 and leave diffstretch at -10.
							int newWidth = Math.Min(toolBar.RequestedSize.Width,
								toolBar.ProposedBounds.Width - diffstretch);
							diffstretch += (newWidth - toolBar.ProposedBounds.Width);
							toolBar.ProposedBounds = QMath.SetWidth(
								toolBar.ProposedBounds, newWidth);
						}
					}
				}

				// Placement pass in priority order from 0. Each bar starts at
				// UserRequestedPosition when that is set (>= 0), or else at its current left edge,
				// and is pushed right to its minimum and then pulled left so its far edge stays
				// within the maximum; if the two conflict, the maximum wins.
				requestedPriority = 0;
				int minPositionByPriority, maxPositionByPriority, newLeft;

				while ((toolBar = this.GetToolBarByPriority(requestedPriority, start, end, true)) != null) {
					requestedPriority = toolBar.UserPriority + 1;

					if (toolBar.IsVisible) {
						minPositionByPriority = this.GetMinimumPositionByPriority(toolBar, start, startPosition);
						// The upper bound passed in is the end of the span, startPosition +
						// availableSpace.
						maxPositionByPriority = this.GetMaximumPositionByPriority(toolBar, end, startPosition + availableSpace);
						newLeft = toolBar.UserRequestedPosition >= 0
							? toolBar.UserRequestedPosition : toolBar.ProposedBounds.Left;

						if (minPositionByPriority > newLeft) {
							newLeft = minPositionByPriority;
						}

						if (newLeft + toolBar.ProposedBounds.Width >
							maxPositionByPriority) {
							newLeft = maxPositionByPriority
								- toolBar.ProposedBounds.Width;
						}

						toolBar.ProposedBounds = QMath.SetX(toolBar.ProposedBounds, newLeft);
					}
				}
			}
			else {
				// Same shrink and grow pass as the horizontal branch, applied to heights.
				while (
					(toolBar = this.GetToolBarByPriority(requestedPriority, start, end, stretch)) != null) {
					// We have to be sure to move to the next priority after this one.
					requestedPriority = stretch
						? (toolBar.UserPriority + 1)
						: (toolBar.UserPriority - 1);

					if (toolBar.IsVisible) {
						if (diffstretch > 0) {
							int newHeight = Math.Max(toolBar.MinimumSize.Height,
								toolBar.ProposedBounds.Height - diffstretch);

							diffstretch -= (toolBar.ProposedBounds.Height - newHeight);
							toolBar.ProposedBounds = QMath.SetHeight(
								toolBar.ProposedBounds, newHeight);
						}
						else if (diffstretch < 0) {
							int newHeight = Math.Min(toolBar.RequestedSize.Height,
								toolBar.ProposedBounds.Height - diffstretch);
							diffstretch += (newHeight - toolBar.ProposedBounds.Height);
							toolBar.ProposedBounds = QMath.SetHeight(
								toolBar.ProposedBounds, newHeight);
						}
					}
				}

				requestedPriority = 0;
				int minPositionByPriority, maxPositionByPriority, newTop;

				// Vertical placement applies the maximum first and the minimum last, so here the
				// minimum wins on conflict.
				while ((toolBar = this.GetToolBarByPriority(requestedPriority, start, end, true)) !=
					null) {
					requestedPriority = toolBar.UserPriority + 1;

					if (toolBar.IsVisible) {
						minPositionByPriority = this.GetMinimumPositionByPriority(toolBar, start, startPosition);
						maxPositionByPriority = this.GetMaximumPositionByPriority(toolBar, end, startPosition + availableSpace);
						newTop = toolBar.UserRequestedPosition >= 0
							? toolBar.UserRequestedPosition : toolBar.ProposedBounds.Top;

						if (newTop + toolBar.ProposedBounds.Height >
							maxPositionByPriority) {
							newTop = maxPositionByPriority
								- toolBar.ProposedBounds.Height;
						}

						if (minPositionByPriority > newTop) {
							newTop = minPositionByPriority;
						}

						toolBar.ProposedBounds = QMath.SetY(toolBar.ProposedBounds, newTop);
					}
				}
			}

			return diffstretch;
		}

		/// <summary>
		/// Lays out the whole row. Stretched bars first take the full span, step 1 wraps or pulls
		/// back bars, step 2 may pin changedToolBar and lay out the bars before it, the remaining
		/// bars are then laid out, and step 3 sets cross sizes and applies bounds. It needs both a
		/// host and a parent collection.
		/// </summary>
		internal void PerformLayout(IQToolBar changedToolBar) {
			IQToolBar toolBarA;
			int toolBarIndex = 0;
			int pos = this.ToolBarHost.ToolBarsStartPosition;
			int space = this.ToolBarHost.ToolBarsAvailableSpace;

			// A changed bar that is not on this row is ignored, which forces a full-row layout.
			if (changedToolBar != null && !this.Contains(changedToolBar)) {
				changedToolBar = null;
			}

			for (int i = 0; i < this.Count; i++) {
				toolBarA = this[i];

				// Stretched bars get the whole available span less margins before anything is
				// measured, so the overflow check counts them at full size.
				if (toolBarA.Stretched) {
					if (this.ToolBarHost.Horizontal) {
						toolBarA.ProposedBounds = new Rectangle(
							pos + this.ToolBarHost.ToolBarMargin.Left,
							toolBarA.ProposedBounds.Top,
							space - this.ToolBarHost.ToolBarMargin.Horizontal,
							toolBarA.ProposedBounds.Height);
					}
					else {
						toolBarA.ProposedBounds = new Rectangle(
							toolBarA.ProposedBounds.Left,
							pos + this.ToolBarHost.ToolBarMargin.Left,
							toolBarA.ProposedBounds.Height,
							space - this.ToolBarHost.ToolBarMargin.Horizontal);
					}
				}
			}

			#region Step 1: Make all the toolbars fit in this space
			// Make as many toolbar fit within the maximum size.
			this.Size = 0;

			// How much space will be needed?
			int totalWidth = this.GetProposedLength(0, this.Count);
			// A positive diff means proposed lengths overflow the space; a negative diff means
			// spare room. Step 2 still reads this value after wrapping has changed the row.
			int diff = totalWidth - space;

			// We might be required to wrap some toolbars to newer toolbar
			// rows if there are too many in relation to the assigned space.
			if (diff > 0) {
				// Wrapping is needed only when even minimum lengths overflow; smaller overflows
				// are left to LayoutToolBars to shrink.
				int fitWidth = this.GetMinimumLength(0, this.Count);

				if (fitWidth > space) {
					// Bars are wrapped from the end backward, and each one lowers the estimate by
					// its minimum length plus margin. Index 0 is never wrapped, so the row keeps
					// its first bar. OriginalToolBarRow is recorded only if still null, and
					// UserRequestedPosition is reset to 0.
					toolBarIndex = this.Count - 1;

					while (fitWidth > space && toolBarIndex > 0) {
						toolBarA = this[toolBarIndex];

						if (toolBarA.OriginalToolBarRow == null) {
							toolBarA.OriginalToolBarRow = this;
						}

						toolBarA.UserRequestedPosition = 0;

						this.ParentCollection.WrapToolBar(this, toolBarA);

						fitWidth -= (this.ToolBarHost.Horizontal
							? toolBarA.MinimumSize.Width
							: toolBarA.MinimumSize.Height)
							+ this.ToolBarHost.ToolBarMargin.Horizontal;

						toolBarIndex--;
					}
				}
			}
			// We might be required to pull some toolbars back from
			// newer toolbar rows if there too much space assigned.
			else if (diff < 0) {
				// With spare room, the bars the collection lists for this row are pulled in one at
				// a time in array order, re-measuring each time. The first one that does not fit
				// stops the loop. For example, space 300 and used 240 leave 60, so a candidate
				// with minimum width 60 is not added because the test is strict.
				IQToolBar[] wrappedToolBars = this.ParentCollection.GetWrappedToolBars(this);

				if (wrappedToolBars != null) {
					int index = 0;
					bool done = false;

					for (; index < wrappedToolBars.Length && done == false; index++) {
						int usedSpace = this.GetMinimumLength(0, this.Count, wrappedToolBars[index]);
						int left = space - usedSpace;
						System.Drawing.Size requestedSize = wrappedToolBars[index].CalculateMinimumSize(this, null);
						bool add = this.ToolBarHost.Horizontal
							? left > requestedSize.Width
							: left > requestedSize.Height;

						if (add) {
							// A bar coming back to the row it first left has its
							// OriginalToolBarRow cleared; AddToolBar then detaches it from its
							// current row.
							if (wrappedToolBars[index].OriginalToolBarRow == this) {
								wrappedToolBars[index].OriginalToolBarRow = null;
							}

							this.AddToolBar(wrappedToolBars[index]);
						}
						else {
							done = true;
						}
					}
				}
			}
			#endregion

			#region Step 2: Correct toolbar position
			// We may be required to reposition the toolbars to accomodate 
			// a partial layout around the changed toolbar. This prevents
			// toolbars floating outside their regions (thus blank toolbar rows!)

			toolBarIndex = 0;

			// A partial layout happens only when changedToolBar has a visible toolbar before it.
			// Otherwise toolBarIndex stays 0 and the whole row is laid out from pos.
			toolBarA = this.GetPreviousVisibleToolBar(changedToolBar);

			// The changed bar's leading coordinate, less margin, is clamped so the minimum lengths
			// before and after it still fit. For example, pos 0, space 300, minimum before 50,
			// minimum after 100 and a value of 250 give 200. With spare room it is also held
			// between the requested lengths before and after it; with an exact fit the same two
			// limits are applied in the opposite order.
			if (changedToolBar != null && toolBarA != null) {
				int proposedValue = 0;

				toolBarIndex = this.IndexOf(changedToolBar);

				if (this.ToolBarHost.Horizontal) {
					proposedValue = changedToolBar.ProposedBounds.Left
						- this.ToolBarHost.ToolBarMargin.Left;
				}
				else {
					proposedValue = changedToolBar.ProposedBounds.Top
						- this.ToolBarHost.ToolBarMargin.Left;
				}

				int minimumLengthAfter =
					this.GetMinimumLength(toolBarIndex, this.Count);
				int requestedLengthBefore = this.GetRequestedLength(0, toolBarIndex);
				int requestedLengthAfter =
					this.GetRequestedLength(toolBarIndex, this.Count);
				int minimumLengthBefore = this.GetMinimumLength(0, toolBarIndex);
				proposedValue = Math.Max(proposedValue,
					pos + minimumLengthBefore);
				proposedValue = Math.Min(proposedValue,
					pos + space - minimumLengthAfter);

				if (diff == 0) {
					// We need to make sure they fit in the row
					proposedValue = Math.Max(proposedValue,
						pos + space - requestedLengthAfter);
					proposedValue = Math.Min(proposedValue,
						pos + requestedLengthBefore);
				}
				else if (diff < 0) {
					proposedValue = Math.Max(proposedValue,
						pos + requestedLengthBefore);
					proposedValue = Math.Min(proposedValue,
						pos + space - requestedLengthAfter);
				}

				// Adds back the left margin removed when proposedValue was taken.
				int newProposedLocation = proposedValue
					+ this.ToolBarHost.ToolBarMargin.Left;

				if (this.ToolBarHost.Horizontal) {
					// With the bar pinned, the bars before it are laid out in the span from pos up
					// to its edge less margin. The rest of the row then starts after the previous
					// visible bar plus margin, or at the pinned value if that is further along.
					changedToolBar.ProposedBounds = QMath.SetX(changedToolBar.ProposedBounds, newProposedLocation);

					int max = changedToolBar.ProposedBounds.Left
						- this.ToolBarHost.ToolBarMargin.Left - pos;

					this.LayoutToolBars(0, toolBarIndex, pos, max);

					pos = Math.Max(toolBarA.ProposedBounds.Right +
						this.ToolBarHost.ToolBarMargin.Right, proposedValue);
				}
				else {
					changedToolBar.ProposedBounds = QMath.SetY(changedToolBar.ProposedBounds, newProposedLocation);

					int max = changedToolBar.ProposedBounds.Top
						- this.ToolBarHost.ToolBarMargin.Left - pos;
					this.LayoutToolBars(0, toolBarIndex, pos, max);

					pos = Math.Max(toolBarA.ProposedBounds.Bottom +
						this.ToolBarHost.ToolBarMargin.Right, proposedValue);
				}

				// Remaining space is measured to the host's end position, not to pos plus the
				// original space.
				space = this.ToolBarHost.ToolBarsEndPosition - pos;
			}
			#endregion

			// Starts at index 0 for a full layout, or at changedToolBar after a partial layout, so
			// the pinned bar and the bars after it are placed here.
			this.LayoutToolBars(toolBarIndex, this.Count, pos, space);

			#region Step 3: Set the layout size.
			// We have our proper locations. Toolbar width is calculated based on our height and positions.
			// At the end the toolbar requests a new size and uses the Height. This way we don't have to mess
			// with temporary data and keep track of positions more then once.

			for (int i = 0; i < this.Count; i++) {
				// First pass: each visible bar gets the row's Start and a zero cross size and is
				// measured with CalculateSize. Size, reset to 0 earlier, grows to the largest
				// resulting cross size read back from ProposedBounds.
				toolBarA = this[i];

				if (!toolBarA.IsVisible)
					continue;

				if (this.ToolBarHost.Horizontal) {
					toolBarA.ProposedBounds = new Rectangle(toolBarA.ProposedBounds.Left, this.Start,
						toolBarA.ProposedBounds.Width, 0);
					toolBarA.LayoutToolBar(toolBarA.ProposedBounds, this.ToolBarHost.UsedOrientation,
						QToolBarLayoutFlags.CalculateLayout | QToolBarLayoutFlags.CalculateSize);
					this.Size = Math.Max(toolBarA.ProposedBounds.Height, this.Size);
				}
				else {
					toolBarA.ProposedBounds = new Rectangle(this.Start, toolBarA.ProposedBounds.Top,
						0, toolBarA.ProposedBounds.Height);
					toolBarA.LayoutToolBar(toolBarA.ProposedBounds, this.ToolBarHost.UsedOrientation,
						QToolBarLayoutFlags.CalculateLayout | QToolBarLayoutFlags.CalculateSize);
					this.Size = Math.Max(toolBarA.ProposedBounds.Width, this.Size);
				}
			}

			// Second pass, which needs the final Size from the first: every visible bar gets the
			// common cross size and is laid out with ApplyLayout. BoundsUnchanged is added when
			// the proposed bounds equal the current Bounds.
			for (int i = 0; i < this.Count; i++) {
				toolBarA = this[i];

				if (!toolBarA.IsVisible)
					continue;

				if (this.ToolBarHost.Horizontal) {
					toolBarA.ProposedBounds = new Rectangle(toolBarA.ProposedBounds.Left, this.Start,
						toolBarA.ProposedBounds.Width, this.Size);
				}
				else {
					toolBarA.ProposedBounds = new Rectangle(this.Start, toolBarA.ProposedBounds.Top,
						this.Size, toolBarA.ProposedBounds.Height);
				}

				bool applyLayout = toolBarA.ProposedBounds != toolBarA.Bounds;

				QToolBarLayoutFlags flags = QToolBarLayoutFlags.CalculateLayout | QToolBarLayoutFlags.ApplyLayout;

				if (!applyLayout)
					flags |= QToolBarLayoutFlags.BoundsUnchanged;

				toolBarA.LayoutToolBar(toolBarA.ProposedBounds,
					this.ToolBarHost.UsedOrientation, flags);
			}
			#endregion
		}

		/// <summary>
		/// Closes the priority gap left by a departing bar, moving every larger value down one; for
		/// example, removing 1 from 0,1,2 turns 2 into 1. A bar holding Count - 1 returns early,
		/// and the departing bar keeps its own value.
		/// </summary>
		internal void ReleasePriority(IQToolBar toolBar) {
			if (toolBar.UserPriority == (this.Count - 1)) {
				// we are the lowest priority -> no change
				return;
			}

			for (int i = 0; i < this.Count; i++) {
				if (this[i].UserPriority > toolBar.UserPriority)
					this[i].UserPriority--;
			}
		}

		/// <summary>
		/// Gives the bar value 0 and moves every bar that was ahead of it back one. For example,
		/// values 0,1,2 with the bar at 2 leave the others at 1 and 2.
		/// </summary>
		internal void BringToTopPriority(IQToolBar toolBar) {
			if (toolBar.UserPriority == 0) {
				// we are the highest priority -> no change
				return;
			}

			for (int i = 0; i < this.Count; i++) {
				if (this[i].UserPriority < toolBar.UserPriority)
					this[i].UserPriority++;
			}

			toolBar.UserPriority = 0;
		}

		/// <summary>
		/// Opens a slot: every listed bar with a value at or above priority moves up one, then the
		/// bar takes priority. AddToolBar passes Count for a bar not yet listed, so on values
		/// 0..Count-1 nothing moves and the bar becomes last.
		/// </summary>
		internal void SetPriority(IQToolBar toolBar, int priority) {
			for (int i = 0; i < this.Count; i++) {
				if (this[i].UserPriority >= priority)
					this[i].UserPriority++;
			}

			toolBar.UserPriority = priority;
		}
		#endregion

		/// <summary>
		/// Compares a point's cross-axis coordinate, Y for a horizontal host, with the row's extent
		/// [Start, End).
		/// </summary>
		internal QToolBarRowSide GetSide(Point point) {
			int pos;
			if (this.ToolBarHost.Horizontal) {
				pos = point.Y;
			}
			else {
				pos = point.X;
			}

			if (pos < this.Start) {
				return QToolBarRowSide.Before;
			}
			else if (pos < this.End) {
				return QToolBarRowSide.Within;
			}
			else {
				return QToolBarRowSide.After;
			}
		}

		/// <summary>
		/// Returns the position index of the first bar in list order whose current Bounds midpoint
		/// lies past the point on the main axis, or the next free index otherwise. For example,
		/// bars at 0–100 and 100–200 with x 120 have midpoints 50 and 150, so the second bar's
		/// index is returned.
		/// </summary>
		internal int GetToolBarPositionIndex(Point point) {
			int pos;

			if (this.ToolBarHost.Horizontal) {
				pos = point.X;
			}
			else {
				pos = point.Y;
			}

			for (int i = 0; i < this.Count; i++) {
				int midpoint;

				if (this.ToolBarHost.Horizontal) {
					midpoint = this[i].Bounds.Left + (this[i].Bounds.Width / 2);
				}
				else {
					midpoint = this[i].Bounds.Top + (this[i].Bounds.Height / 2);
				}

				if (midpoint > pos) {
					return this[i].ToolBarPositionIndex;
				}
			}

			return this.NextToolBarPositionIndex;
		}

		/// <summary>
		/// The order of steps matters: the bar leaves any previous row first so that row's
		/// priorities and indices close up, then gets the last priority and the next position index
		/// before entering the list, and only then is the collection notified.
		/// </summary>
		internal void AddToolBar(IQToolBar toolBar) {
			DetachFromParentRow(toolBar);
			this.SetPriority(toolBar, this.Count);
			toolBar.SetToolBarPositionIndex(this.NextToolBarPositionIndex, false);
			this.InnerList.Add(toolBar);
			toolBar.ParentToolBarRow = this;
			this.parentCollection.OnToolBarRowChanged(this);
		}

		/// <summary>
		/// Inverse of AddToolBar: the priorities after the bar, and its position indices unless the
		/// host is initializing, close up before it is removed, unlinked and reported to the
		/// collection.
		/// </summary>
		internal void RemoveToolBar(IQToolBar toolBar) {
			this.ReleasePriority(toolBar);

			if (this.ToolBarHost == null || !this.ToolBarHost.Initializing) {
				this.DecrementPositionIndicesAfter(toolBar);
			}

			this.InnerList.Remove(toolBar);
			toolBar.ParentToolBarRow = null;
			this.parentCollection.OnToolBarRowChanged(this);
		}

		/// <summary>
		/// A negative index appends. Any other index appends the bar first and then moves it with
		/// SetToolBarPositionIndex, which renumbers the bars at or after positionIndex and
		/// re-sorts.
		/// </summary>
		internal void InsertToolBar(int positionIndex, IQToolBar toolBar)
		{
			if (positionIndex < 0)
				this.AddToolBar(toolBar);

			else
			{
				DetachFromParentRow(toolBar);
				this.SetPriority(toolBar, this.Count);
				toolBar.SetToolBarPositionIndex(this.NextToolBarPositionIndex, false);
				this.InnerList.Add(toolBar);
				toolBar.ParentToolBarRow = this;
				this.SetToolBarPositionIndex(toolBar, positionIndex);
				this.parentCollection.OnToolBarRowChanged(this);
			}
		}

		/// <summary>
		/// Removes the bar from whichever row owns it, which can be this row, so re-adding a bar to
		/// its own row first takes it out.
		/// </summary>
		private static void DetachFromParentRow(IQToolBar toolBar) {
			if (toolBar.ParentToolBarRow != null) {
				toolBar.ParentToolBarRow.RemoveToolBar(toolBar);
				toolBar.ParentToolBarRow = null;
			}
		}

		/// <summary>
		/// Counts hidden bars as well as visible ones.
		/// </summary>
		internal bool HasStretchedToolBars {
			get {
				for (int i = 0; i < this.Count; i++) {
					if (this[i].Stretched)
						return true;
				}

				return false;
			}
		}

		#region IList Members

		/// <summary>
		/// Determines the index of a specific item in the 
		/// <see cref="IList"></see>.
		/// </summary>
		/// <param name="toolBar">The 
		/// <see cref="IQToolBar"></see> to locate in the 
		/// <see cref="IList"></see>.</param>
		/// <returns>The index of 
		/// <paramref name="toolBar"></paramref> if found in the list; otherwise, 
		/// -1.</returns>
		internal int IndexOf(IQToolBar toolBar) {
			return this.InnerList.IndexOf(toolBar);
		}

		/// <summary>
		/// Returns the instance of <see cref="IQToolBar"/> 
		/// at the given index.
		/// </summary>
		/// <param name="index">The zero-based index of the 
		/// <see cref="IQToolBar"/> to get.</param>
		/// <value>The instance of that is at the given position in the 
		/// collection.</value>
		internal IQToolBar this[int index] {
			get {
				return (IQToolBar)this.InnerList[index];
			}
		}

		/// <summary>
		/// Determines whether the <see cref="IList"/> contains a 
		/// specific value.
		/// </summary>
		/// <param name="toolBar">The 
		/// <see cref="IQToolBar"/> to locate in the 
		/// <see cref="IList"/>.</param>
		/// <returns>true if the <see cref="IQToolBar"/> is found in 
		/// the <see cref="IList"/>; otherwise, false.</returns>
		internal bool Contains(IQToolBar toolBar) {
			return this.InnerList.Contains(toolBar);
		}

		#endregion

		internal QToolBarRow()
		{
		}

		#region Fields

		/// <summary>
		/// Empty until Start and Size are assigned.
		/// </summary>
		private QRange range = QRange.Empty;

		/// <summary>
		/// -1 until SetToolBarRowIndex stores a value.
		/// </summary>
		private int toolBarRowIndex = -1;
		#endregion
	}

	/// <summary>
	/// Plain holder pairing a row with a position index in it and a QToolBarRowSide; the defaults
	/// of -1 and None mean unset.
	/// </summary>
	internal class QToolBarRowPosition {
		public QToolBarRowPosition(int toolBarPositionIndex, QToolBarRow toolBarRow, QToolBarRowSide side) {
			this.toolBarPositionIndex = toolBarPositionIndex;
			this.toolBarRow = toolBarRow;
			this.side = side;
		}

		#region ToolBarPositionIndex

		public int ToolBarPositionIndex {
			get {
				return this.toolBarPositionIndex;
			}
			set {
				this.toolBarPositionIndex = value;
			}
		}
		#endregion

		#region ToolBarRow

		public QToolBarRow ToolBarRow {
			get {
				return this.toolBarRow;
			}
			set {
				this.toolBarRow = value;
			}
		}
		#endregion

		#region Side

		public QToolBarRowSide Side {
			get {
				return this.side;
			}
			set {
				this.side = value;
			}
		}
		#endregion

		#region Fields

		private int toolBarPositionIndex = -1;

		private QToolBarRow toolBarRow;
		private QToolBarRowSide side = QToolBarRowSide.None;
		#endregion
	}

	/// <summary>
	/// Sorts toolbars by ascending ToolBarPositionIndex for SortToolBars, with nulls first. Only
	/// the sign of the returned difference matters.
	/// </summary>
	internal class QToolBarPositionIndexComparer : System.Collections.IComparer {
		public int Compare(object x, object y) {
			if (x == null) {
				if (y == null) {
					return 0;
				}
				else {
					return -1;
				}
			}
			else if (y == null) {
				return 1;
			}

			return (x as IQToolBar).ToolBarPositionIndex - (y as IQToolBar).ToolBarPositionIndex;
		}
	}
}
