using System;

namespace OblaLio.Api.V261
{
    /// <summary>
    /// Represents an image index for visible and hidden states.
    /// </summary>
    [Serializable]
    public struct DisplayImage
    {
        /// <summary>
        /// Read-only fields keep the hash stable while a value sits in a dictionary.
        /// default(DisplayImage) holds 0 for both indexes.
        /// </summary>
        private readonly int imageWhenVisible;
        private readonly int imageWhenHidden;

        /// <summary>
        /// Initializes a new instance of the DisplayImage struct.
        /// </summary>
        /// <param name="imageWhenVisible">The image index to use when the item is visible.</param>
        /// <param name="imageWhenHidden">The image index to use when the item is hidden.</param>
        public DisplayImage(int imageWhenVisible, int imageWhenHidden)
        {
            this.imageWhenVisible = imageWhenVisible;
            this.imageWhenHidden = imageWhenHidden;
        }

        /// <summary>
        /// Gets the image index when the item is visible.
        /// </summary>
        public int ImageWhenVisible
        {
            get { return imageWhenVisible; }
        }

        /// <summary>
        /// Gets the image index when the item is hidden.
        /// </summary>
        public int ImageWhenHidden
        {
            get { return imageWhenHidden; }
        }

        /// <summary>
        /// Determines whether two DisplayImage instances are equal.
        /// </summary>
        /// <param name="a">The first DisplayImage to compare.</param>
        /// <param name="b">The second DisplayImage to compare.</param>
        /// <returns>true if the instances are equal; otherwise, false.</returns>
        public static bool operator ==(DisplayImage a, DisplayImage b)
        {
            // Both operators go through Equals, so there is one equality rule.
            return a.Equals(b);
        }

        /// <summary>
        /// Determines whether two DisplayImage instances are not equal.
        /// </summary>
        /// <param name="a">The first DisplayImage to compare.</param>
        /// <param name="b">The second DisplayImage to compare.</param>
        /// <returns>true if the instances are not equal; otherwise, false.</returns>
        public static bool operator !=(DisplayImage a, DisplayImage b)
        {
            return !a.Equals(b);
        }

        /// <summary>
        /// Determines whether this instance equals another DisplayImage.
        /// </summary>
        /// <param name="other">The other DisplayImage to compare with this instance.</param>
        /// <returns>true if the instances are equal; otherwise, false.</returns>
        public bool Equals(DisplayImage other)
        {
            // Equality uses both fields, and so does GetHashCode. Any field added here must also
            // be added there.
            return other.imageWhenVisible == imageWhenVisible && other.imageWhenHidden == imageWhenHidden;
        }

        /// <summary>
        /// Determines whether this instance equals another object.
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>true if the object is a DisplayImage and equals this instance; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // A null or any other type fails the type test, so the unboxing cast only runs on a
            // real DisplayImage.
            return obj is DisplayImage && Equals((DisplayImage)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Multiplying before the XOR keeps swapped pairs apart: (1,2) gives 397^2 = 399, while
            // (2,1) gives 794^1 = 795. A plain XOR would give 3 for both. The product wraps on
            // overflow unless the build uses checked arithmetic.
            return imageWhenVisible*397 ^ imageWhenHidden;
        }
    }
}
