using System.Collections;
using System.Drawing;

namespace Ralrinia.DevSuite.Components {
	/// <summary>
	/// Pairs a cached image with the tick of its last retrieval, so the cache can find the least
	/// recently used entry.
	/// </summary>
	internal class QImageCacheValue {
		#region variables
		private Image m_oImage;
		private long m_lLastRetrievedTick;
		#endregion
		#region constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="image">The cached image</param>
		/// <param name="lastRetrievedTick">The tick value of the last retrieve of this image</param>
		public QImageCacheValue(Image image, long lastRetrievedTick) {
			m_oImage = image;
			m_lLastRetrievedTick = lastRetrievedTick;
		}
		#endregion

		#region properties
		public long LastRetrievedTick {
			get {
				return m_lLastRetrievedTick;
			}
			set {
				// tick value of the last retrieve of this image
				m_lLastRetrievedTick = value;
			}
		}
		public Image Image {
			get {
				return m_oImage;
			}
		}
		#endregion
	}

	#region class QImageCacheLastRetrievedComparer
	/// <summary>
	/// This class is used to sort the values in the ImageCache for Collection.Sort
	/// </summary>
	internal class QImageCacheLastRetrievedComparer : IComparer {
		public int Compare(object x, object y) {
			// Items must be DictionaryEntry objects whose Value is a QImageCacheValue; anything
			// else throws InvalidCastException.
			QImageCacheValue value1 = (QImageCacheValue)((DictionaryEntry)x).Value;
			QImageCacheValue value2 = (QImageCacheValue)((DictionaryEntry)y).Value;
			// Ascending by tick, so after sorting the oldest entry comes first and is the one to
			// drop.
			if (value1.LastRetrievedTick > value2.LastRetrievedTick) {
				return 1;
			}
			else if (value1.LastRetrievedTick < value2.LastRetrievedTick) {
				return -1;
			}
			return 0;
		}
	}
	#endregion
}
