/*
 * Stores a shape as a set of point contours linked into a tree. ContourPoints holds one point list
 * and can compute its bounding box or clamp it into a rectangle, and Hierarchy holds the next,
 * previous, child and father indexes of one contour, with -1 meaning no link. ContourBase keeps
 * contours and hierarchies as two parallel arrays indexed alike: AddContour appends a contour
 * under a given father, and RemoveContour deletes one with its whole subtree and renumbers every
 * link. A contour's depth, counted in father steps, decides whether it is external (depth 0),
 * outer (even) or inner (odd). The index arrays and cached bounding box are protected fields for
 * derived types to fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AI.Common
{
    public class ContourPoints
    {
        private Point2D[] _points;

        #region Properties

        public Point2D[] Points
        {
            get { return _points; }
            set { _points = value; }
        }

        #endregion

        #region ctors

        public ContourPoints(Point2D[] points)
        {
            _points = points;
        }

        /// <summary>
        /// Starts with an empty point array rather than null, so Length reads work, though
        /// BoundingBox still throws on it.
        /// </summary>
        public ContourPoints()
        {
            _points = Array.Empty<Point2D>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Get the bounding rectangle of the input contour.
        /// <para>The bounding rectangle actully contains the bounding points, i.e. the minimum and maximum of the occupied pixels.</para>
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        public static Rect BoundingBox(ContourPoints contour)
        {
            var pArray = contour.Points;
            var length = pArray.Length;
            // An empty list has no point to seed the extremes from, so it is rejected;
            // GetBoundingBox below passes this exception on for any empty contour.
            if (length < 1)
            {
                throw new ArgumentException("The expected contour length is no less than 1, but got:" + length + ".", "contour");
            }

            // Seeding with the first point lets the loop start at index 1 and needs no sentinel
            // values.
            var minX = pArray[0].X;
            var minY = pArray[0].Y;

            var maxX = pArray[0].X;
            var maxY = pArray[0].Y;

            int x, y;

            for (int i = 1; i < length; ++i)
            {
                x = pArray[i].X;
                y = pArray[i].Y;

                if (x < minX)
                {
                    minX = x;
                }
                if (x > maxX)
                {
                    maxX = x;
                }
                if (y < minY)
                {
                    minY = y;
                }
                if (y > maxY)
                {
                    maxY = y;
                }
            }

            // Width and height are max minus min, so points (2,3), (5,7), (4,1) give Rect(2, 1, 3,
            // 6), and a single point gives a zero-size rect at that point.
            return new Rect(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>
        /// Get the bounding rectangle of the contour.
        /// <para>The bounding rectangle actully contains the bounding points, i.e. the minimum and maximum of the occupied pixels. </para>
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        public Rect BoundingBox()
        {
            return BoundingBox(this);
        }

        /// <summary>
        /// Clip the given contour using the specified bound(i.e. the Left, Right, Top and Bottom)
        /// </summary>
        public static ContourPoints Clip(ContourPoints contour, Rect clipBound)
        {
            var pArray = contour.Points;
            var length = pArray.Length;
            var outputArray = new Point2D[length];
            var outputLen = 0;

            int x, y;
            for (int i = 0; i < length; i++)
            {
                // Clamps each coordinate into [Left, Right] and [Top, Bottom], both ends
                // inclusive; with Left 0 and Right 10, an X of -4 becomes 0 and 12 becomes 10.
                x = Math.Min(Math.Max(pArray[i].X, clipBound.Left), clipBound.Right);
                y = Math.Min(Math.Max(pArray[i].Y, clipBound.Top), clipBound.Bottom);

                // A clamped point equal to the last kept one is dropped, since clamping collapses
                // runs of outside points onto one border point. Only neighbours are compared, so
                // an earlier repeat, or a last point equal to the first, stays. Example: (-3,5),
                // (-1,5), (4,5) with Left 0 clamp to (0,5), (0,5), (4,5) and keep (0,5), (4,5).
                if (outputLen == 0 || x != outputArray[outputLen - 1].X || y != outputArray[outputLen - 1].Y)
                {
                    outputArray[outputLen].X = x;
                    outputArray[outputLen].Y = y;
                    outputLen++;
                }
            }
            // Trims the buffer to the points kept; an empty input yields an empty contour.
            if (outputLen < length)
            {
                Array.Resize(ref outputArray, outputLen);
            }

            return new ContourPoints(outputArray);
        }

        #endregion
    }

    /// <summary>
    /// Tree links of one contour as indexes into ContourBase's parallel arrays: Next and Previous
    /// chain siblings sharing one Father, Child points to the first child only, and -1 means no
    /// link.
    /// </summary>
    public struct Hierarchy
    {
        private int _next;
        private int _previous;
        private int _child;
        private int _father;

        public int Next
        {
            get { return _next; }
            set { _next = value; }
        }
        public int Previous
        {
            get { return _previous; }
            set { _previous = value; }
        }
        public int Child
        {
            get { return _child; }
            set { _child = value; }
        }
        public int Father
        {
            get { return _father; }
            set { _father = value; }
        }

        public Hierarchy(int next, int previous, int child, int father)
        {
            _next = next;
            _previous = previous;
            _child = child;
            _father = father;
        }
    }

    /// <summary>
    /// Base class for various types of contour.
    /// </summary>
    public abstract class ContourBase : IContour
    {
        /// <summary>
        /// Parallel to _hierarchies: entry i of each describes the same contour, and AddContour and
        /// RemoveContour keep both the same length.
        /// </summary>
        protected ContourPoints[] _contours;
        protected Hierarchy[] _hierarchies;
        /// <summary>
        /// These start empty so they read as empty, not null, until a derived type assigns them.
        /// </summary>
        protected int[] _externalContourIndexes = Array.Empty<int>();
        protected int[] _outerContourIndexes = Array.Empty<int>();
        protected int[] _innerContourIndexes = Array.Empty<int>();
        /// <summary>
        /// Cached value; AddContour and RemoveContour don't update it, so a derived type sets it
        /// from GetBoundingBox after building.
        /// </summary>
        protected Rect _boundingBox;

        #region Properties

        /// <summary>
        /// Setting Contours or Hierarchies alone can leave the arrays with different lengths, which
        /// makes AddContour and RemoveContour throw and GetHierarchyNumbers return an empty map.
        /// </summary>
        public ContourPoints[] Contours
        {
            get { return _contours; }
            set { _contours = value; }
        }

        public Hierarchy[] Hierarchies
        {
            get { return _hierarchies; }
            set { _hierarchies = value; }
        }

        public Rect BoundingBox
        {
            get { return _boundingBox; }
        }

        public int[] ExternalContoursIndexes
        {
            get
            {
                return _externalContourIndexes;
            }
        }

        public int[] OuterContoursIndexes
        {
            get
            {
                return _outerContourIndexes;
            }
        }
        public int[] InnerContoursIndexes
        {
            get
            {
                return _innerContourIndexes;
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Get the indexes of external contours.
        /// </summary>
        protected virtual List<int> GetExternalContourIndexes()
        {
            var hierarchyNumbers = GetHierarchyNumbers();

            var externalContourIndexes = new List<int>();
            foreach (var key in hierarchyNumbers.Keys)
            {
                // Depth 0 means no father, i.e. a top-level contour.
                if (hierarchyNumbers[key] == 0)
                {
                    externalContourIndexes.Add(key);
                }
            }

            return externalContourIndexes;
        }

        /// <summary>
        /// Get the indexes of outer contours.
        /// </summary>
        protected virtual List<int> GetOuterContourIndexes()
        {
            var hierarchyNumbers = GetHierarchyNumbers();

            var outerContourIndexes = new List<int>();
            foreach (var key in hierarchyNumbers.Keys)
            {
                // Even depth, e.g. 0 or 2, so every external contour is also counted as outer.
                if (hierarchyNumbers[key] % 2 == 0)
                {
                    outerContourIndexes.Add(key);
                }
            }

            return outerContourIndexes;
        }

        /// <summary>
        /// Get the indexes of inner contours.
        /// </summary>
        protected virtual List<int> GetInnerContourIndexes()
        {
            var hierarchyNumbers = GetHierarchyNumbers();

            var innerContourIndexes = new List<int>();
            foreach (var key in hierarchyNumbers.Keys)
            {
                // Odd depth, e.g. 1 or 3: a contour whose father has even depth.
                if (hierarchyNumbers[key] % 2 == 1)
                {
                    innerContourIndexes.Add(key);
                }
            }

            return innerContourIndexes;
        }

        /// <summary>
        /// Remove a contour as well as all its child contours from "_contours" and "_hierarchies" recurrently.
        /// </summary>
        /// <param name="index">The zero-based index of the contour to remove.</param>
        protected void RemoveContour(int index)
        {
            // With no contours there is nothing to remove, so it returns instead of throwing.
            if (_contours == null || _hierarchies == null)
            {
                return;
            }
            else if (_contours.Length != _hierarchies.Length)
            {
                throw new ArgumentException("the '_contours' and '_hierarchies' should have the same length.");
            }

            var length = _hierarchies.Length;
            if (index < 0 || index >= length)
            {
                throw new ArgumentException("unexpected contour (index = " + index + ") to remove for Contours with the length of " + length + ".");
            }

            // Removes the subtree first. Each recursive call moves this contour's Child to the
            // next sibling or -1, so the loop reads Child again until none remain. AddContour only
            // accepts a father already present, so children sit at higher indexes and removing
            // them leaves index pointing at the same contour.
            while (_hierarchies[index].Child != -1)
            {
                RemoveContour(_hierarchies[index].Child);
            }

            // adjust cross-links if necessary
            int next = _hierarchies[index].Next;
            int previous = _hierarchies[index].Previous;
            int father = _hierarchies[index].Father;
            // Unlinks the contour from its siblings: a middle one joins its neighbours, a first
            // one hands the father's Child to its next sibling, a last one ends the chain at its
            // previous, and an only child clears the father's Child. A top-level contour without
            // siblings needs no change.
            if (next != -1 && previous != -1)
            {
                _hierarchies[previous].Next = next;
                _hierarchies[next].Previous = previous;
            }
            else if (next != -1 && previous == -1)
            {
                if (father != -1)
                {
                    _hierarchies[father].Child = next;
                }
                _hierarchies[next].Previous = -1;
            }
            else if (next == -1 && previous != -1)
            {
                _hierarchies[previous].Next = -1;
            }
            else if (next == -1 && previous == -1 && father != -1)
            {
                _hierarchies[father].Child = -1;
            }

            // remove the contour and hierarchy
            List<ContourPoints> contours = _contours.ToList();
            // The arrays are rebuilt without the entry, so every later entry moves down by one.
            List<Hierarchy> hierarchies = _hierarchies.ToList();

            contours.RemoveAt(index);
            hierarchies.RemoveAt(index);

            _contours = contours.ToArray();
            _hierarchies = hierarchies.ToArray();

            // adjust indexes
            for (int i = 0; i < _hierarchies.Length; i++)
            {
                // Each link above the removed index is decremented to follow that shift, and -1
                // links stay as they are. Example: root 0 with children 1 and 2; removing 1 sets
                // 0.Child to 2 and 2.Previous to -1, then 0.Child becomes 1, where the old contour
                // 2 now sits.
                if (_hierarchies[i].Next > index)
                {
                    _hierarchies[i].Next -= 1;
                }
                if (_hierarchies[i].Previous > index)
                {
                    _hierarchies[i].Previous -= 1;
                }
                if (_hierarchies[i].Child > index)
                {
                    _hierarchies[i].Child -= 1;
                }
                if (_hierarchies[i].Father > index)
                {
                    _hierarchies[i].Father -= 1;
                }
            }
        }

        /// <summary>
        /// Add a contour to the "_contours" and "_hierarchies".
        /// </summary>
        /// <param name="contour">The contour to add.</param>
        /// <param name="fatherIndex">The zero-based index of the father contour. </param>
        protected void AddContour(ContourPoints contour, int fatherIndex)
        {
            // Null arrays count as empty, so the first call on a fresh object works.
            if (_contours == null)
            {
                _contours = Array.Empty<ContourPoints>();
            }

            if (_hierarchies == null)
            {
                _hierarchies = Array.Empty<Hierarchy>();
            }

            if (_contours.Length != _hierarchies.Length)
            {
                throw new ArgumentException("the '_contours' and '_hierarchies' should have the same length.");
            }

            var length = _hierarchies.Length;
            // fatherIndex must be -1 for a top-level contour or an existing index; anything below
            // -1, or at or past the current count, throws.
            if ((fatherIndex != -1 && fatherIndex < 0) || fatherIndex >= length)
            {
                throw new ArgumentException("unexpected father contour (index = " + fatherIndex + ") for Contours with the length of " + length + ".");
            }

            // generate new hierarchy
            var newHierarchy = new Hierarchy(-1, -1, -1, fatherIndex);

            // find brothers of the contour to add
            var brothers = new List<int>();
            // Siblings are all contours with the same father, and top-level ones count as siblings
            // when fatherIndex is -1.
            for (int i = 0; i < length; i++)
            {
                if (_hierarchies[i].Father == fatherIndex)
                {
                    brothers.Add(i);
                }
            }
            // adjust cross-links if need
            for (int i = 0; i < brothers.Count; i++)
            {
                int brother = brothers[i];
                // The sibling whose Next is -1 ends the chain; it now points to the new index, so
                // the new contour joins at the end of the chain.
                if (_hierarchies[brother].Next == -1)
                {
                    _hierarchies[brother].Next = length;
                    newHierarchy.Previous = brother;
                }
            }
            // A father without children gets the new contour as its first Child; a top-level
            // contour has no father to link.
            if (fatherIndex != -1 && brothers.Count == 0)
            {
                _hierarchies[fatherIndex].Child = length;
            }

            // add the contour
            Array.Resize(ref _contours, length + 1);
            // The new contour takes index length, the old count. Example: on an empty object,
            // adding with father -1 gives index 0, and adding then with father 0 gives index 1 and
            // sets entry 0's Child to 1.
            Array.Resize(ref _hierarchies, length + 1);
            _contours[length] = contour;
            _hierarchies[length] = newHierarchy;
        }

        /// <summary>
        /// Get the hierarchy numbers of the contours.
        /// </summary>
        private Dictionary<int, int> GetHierarchyNumbers()
        {
            // Maps each contour index to its depth, the number of Father steps up to a top-level
            // contour; it is empty when there are no contours or the arrays differ in length.
            var hierarchyNumbers = new Dictionary<int, int>();

            if (_contours == null || _hierarchies == null)
            {
                return hierarchyNumbers;
            }

            if (_contours.Length != _hierarchies.Length)
            {
                return hierarchyNumbers;
            }

            int length = Hierarchies.Length;

            for (int i = 0; i < length; i++)
            {
                int hn = 0;
                int father = _hierarchies[i].Father;

                // Walks up the fathers counting steps, but stops at the first ancestor whose depth
                // is already known and adds it. Example: 0 top-level, 1 under 0, 2 under 1: 0 gets
                // 0, 1 counts one step plus 0, and 2 counts one step plus 1, giving 2.
                while (father != -1)
                {
                    hn++;

                    if (hierarchyNumbers.ContainsKey(father))
                    {
                        hn += hierarchyNumbers[father];
                        break;
                    }
                    else
                    {
                        father = _hierarchies[father].Father;
                    }
                }

                hierarchyNumbers.Add(i, hn);
            }

            return hierarchyNumbers;
        }

        /// <summary>
        /// Get the bounding rectangle of a contour.
        /// </summary>
        protected Rect GetBoundingBox()
        {
            // With no contours the result is Rect.Empty; a contour with no points throws from
            // ContourPoints.BoundingBox.
            if ((_contours == null) || (_contours?.Length == 0))
            {
                return Rect.Empty;
            }

            Rect rect = _contours[0].BoundingBox();

            // Unions the boxes through their edges, taking the smallest Left and Top and the
            // largest Right and Bottom, then rebuilds width and height as Right minus Left and
            // Bottom minus Top.
            int left = rect.Left;
            int top = rect.Top;
            int right = rect.Right;
            int bottom = rect.Bottom;

            int length = _contours.Length;

            for (int i = 1; i < length; i++)
            {
                rect = _contours[i].BoundingBox();

                if (rect.Left < left)
                {
                    left = rect.Left;
                }

                if (rect.Top < top)
                {
                    top = rect.Top;
                }

                if (rect.Right > right)
                {
                    right = rect.Right;
                }

                if (rect.Bottom > bottom)
                {
                    bottom = rect.Bottom;
                }
            }

            int width = right - left;
            int height = bottom - top;

            return new Rect(left, top, width, height);
        }
        #endregion
    }
}
