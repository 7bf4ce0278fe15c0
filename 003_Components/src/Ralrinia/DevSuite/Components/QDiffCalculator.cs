/*
 * Compares two integer sequences and returns their differences as Change, Delete and Insert
 * records. A boolean matrix marks every equal left/right pair. The longest common diagonal run is
 * then found, and the parts before and after it are recursively matched in the same way. The
 * matched positions are collected in order, and the gaps between consecutive matches become change
 * records. BuildChangeCollection is the only entry point and drives these steps in order.
 */
using System;
using System.Collections;
using Ralrinia.DevSuite.Components;
using System.Drawing;

namespace Ralrinia.DevSuite.Components
{
	internal class QDiffCalculator
	{
		private ArrayList _diffIndexes = new ArrayList();
		
		private int[] _leftHandle;
		private int[] _rightHandle;
		/// <summary>
		/// Indexed from 1; row 0 and column 0 stay false so the backward run scan stops at the
		/// border.
		/// </summary>
		private bool[,] _matches;
		
		internal QDiffCalculator(int[] leftHandle, int[] rightHandle)
		{
			_leftHandle = leftHandle;
			_rightHandle = rightHandle;
		}
		
		private void FindDiffByFindLCS ()
		{
			// Entry [i + 1, j + 1] is true when left[i] equals right[j]; memory grows as (n + 1) *
			// (m + 1).
			_matches = new bool[_leftHandle.Length + 1, _rightHandle.Length + 1];
			
			for (int i = 0; i < _leftHandle.Length; i++)
			{
				for (int j = 0; j < _rightHandle.Length; j++)
				{
					if (_leftHandle[i] == _rightHandle[j])
					{
						_matches[i +1, j + 1] = true;
					}
				}
			}
		}
		
		internal QDiffChangeCollection BuildChangeCollection()
		{
			Qdsas leftPart = new Qdsas(_leftHandle);
			Qdsas rightPart = new Qdsas(_rightHandle);
			
			_diffIndexes.Clear();
			FindDiffByFindLCS ();
			FindDiff (leftPart, rightPart);
			// The full matrix is replaced once matching is done, so it is not kept alive between
			// calls.
			_matches = new bool[0,0];
			
			return CreateChangeCollection();
		}
		
		private QDiffChangeCollection CreateChangeCollection()
		{
			QDiffChangeCollection changes = new QDiffChangeCollection();
			
			int x = 1;
			int y = 1;

			// A sentinel one past both ends forces the trailing gap to be reported; without it,
			// unmatched items after the last match would be lost.
			_diffIndexes.Add (new Point(_leftHandle.Length + 1, _rightHandle.Length + 1));

			for (int i = 0; i < _diffIndexes.Count; i++)
			{
				// Gaps between 1-based matches become records with 0-based starts; left [1,2,3]
				// against right [1,4,3] matches (1,1) and (3,3), so the gap gives a Change at 1,1
				// with counts 1,1.
				if (x < ((Point)this._diffIndexes[i]).X && y < ((Point)this._diffIndexes[i]).Y)
				{
					QDiffChange change = new QDiffChange (QDiffChangeType.Change, x - 1, y - 1, ((Point)this._diffIndexes[i]).X - x, ((Point)this._diffIndexes[i]).Y - y);
					changes.Add (change);	
				}
				else if (x < ((Point)this._diffIndexes[i]).X)
				{
					QDiffChange change = new QDiffChange (QDiffChangeType.Delete, x - 1, y - 1, ((Point)this._diffIndexes[i]).X - x, 0);
					changes.Add (change);
				}
				else if (y < ((Point)this._diffIndexes[i]).Y)
				{
					QDiffChange change = new QDiffChange (QDiffChangeType.Insert, x - 1, y - 1, 0, ((Point)this._diffIndexes[i]).Y - y);	
					changes.Add (change);
				}

				// x and y move to the item after the current match, so the next gap is measured
				// from there.
				x = ((Point)this._diffIndexes[i]).X + 1;
				y = ((Point)this._diffIndexes[i]).Y + 1;
			}
			
			return changes;
		}
		
		private void FindDiff(Qdsas leftPart, Qdsas rightPart)
		{
			Point[] result = FindMatchingSet(leftPart, rightPart);
			int x = 1;
			// The matching set is a flat list of start/end pairs, one pair per run, so it is read
			// two points at a time.
			while (x < result.Length)
			{
				FillSmall(result[x - 1], result[x]);
				x += 2;
			}
		}

		/// <summary>
		/// Starting from the point before the run, each step adds the next 1-based matched pair;
		/// start (2,2) and end (4,4) add (3,3) and (4,4).
		/// </summary>
		private void FillSmall(Point start, Point end)
		{
			Point curr = start;
			while (curr != end)
			{
				++curr.X;
				++curr.Y;
				this._diffIndexes.Add(curr);
			}
		}

		private Point[] FindMatchingSet(Qdsas leftPart, Qdsas rightPart)
		{	
			Point[] closestPair = FindClosestPair(leftPart, rightPart);
			Point[] leftPaths, rightPaths, newResult;
			int writeIndex, j;
			leftPaths = new Point[0];
			rightPaths = new Point[0];

			// An empty pair means no match remains in these parts; otherwise the parts before and
			// after the run are solved recursively, keeping results in sequence order.
			if (closestPair.Length == 2)
			{
				leftPaths = FindMatchingSet(new Qdsas(leftPart, 0, closestPair[0].X - leftPart.Start), new Qdsas(rightPart, 0, closestPair[0].Y - rightPart.Start));
				rightPaths = FindMatchingSet(new Qdsas(leftPart, closestPair[1].X - leftPart.Start, leftPart.Count - (closestPair[1].X - leftPart.Start)), new Qdsas(rightPart, closestPair[1].Y - rightPart.Start, rightPart.Count - (closestPair[1].Y - rightPart.Start)));
			}
			
			newResult = new Point[leftPaths.Length + closestPair.Length + rightPaths.Length];
			writeIndex = 0;

			for (j = 0; j < leftPaths.Length; j++)
			{
				newResult[writeIndex] = leftPaths[j];
				writeIndex++;
			}

			for (j = 0; j < closestPair.Length; j++)
			{
				newResult[writeIndex] = closestPair[j];
				writeIndex++;
			}

			for (j = 0; j < rightPaths.Length; j++)
			{
				newResult[writeIndex] = rightPaths[j];
				writeIndex++;
			}

			return newResult;
		}

		private Point[] FindClosestPair(Qdsas leftPart, Qdsas rightPart)
		{
			Point runEnd = Point.Empty;
			int maxLength = 0;
			int minDistance = 0; 

			int diff;

			int leftStart = leftPart.Start;
			int rightStart = rightPart.Start;

			for (int x = 0; x < leftPart.Count; x++)
			{
				for(int y = 0; y < rightPart.Count; y++)
				{
					if (_matches[x + leftStart + 1, y + rightStart + 1])
					{
						int length = 1;
						// The run is extended backwards along the diagonal while still inside both
						// parts, giving the length of the run ending at x, y.
						while ((x - length >= 0) && (y - length >= 0) && (_matches[x + 1 - length + leftStart, y + 1 - length + rightStart]))
						{
							length++;
						}
						
						// Among equal-length runs, the one nearest the diagonal (smallest absolute
						// index difference) wins; a longer run always wins.
						diff = System.Math.Abs((x + leftStart + 1) - (y + rightStart + 1));
						if (length > maxLength || (length == maxLength && diff < minDistance))
						{
							runEnd = new Point(x + 1, y + 1);
							maxLength = length; 
							minDistance = diff;
						}
					}
				}
			} 
			
			// A recorded run end is at least (1,1), so Point.Empty means no match was found.
			if (runEnd != Point.Empty)
			{
				Point[] result = new Point[2];
				// Returns absolute 0-based indexes: the run's first element and one past its last;
				// a run of length 2 ending at element 3 yields (2, 4).
				result[0] = new Point(leftStart + runEnd.X - maxLength, rightStart + runEnd.Y - maxLength);
				result[1] = new Point(leftStart + runEnd.X, rightStart + runEnd.Y);
				return result;
			}
			else
			{
				return new Point[0];
			}
		}
	}
}
