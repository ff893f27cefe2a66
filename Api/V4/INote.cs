using OblaLio.Api.V4.Geometry;
using System.Collections;
using System.Collections.Generic;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Text annotation on an annotation site; formatting applies to the whole text or to a range.
    /// </summary>
    public interface INote : IDocObject
    {
        Moniker<INote> Moniker { get; }
        Note Master { get; }
        INote Original { get; }
        INote GetOccurrence(IList<Instance> pathToMaster);
        INote GetOccurrence(Instance instance);
        INote GetOccurrence(IDocObject companionOcc);
        IAnnotationSite Parent { get; }
        /// <summary>
        /// Read-only; change the text through DeleteText, InsertText and ReplaceText.
        /// </summary>
        string Text { get; }
        PointUV Location { get; set; }
        double Angle { get; set; }
        /// <summary>
        /// index and length count characters in Text.
        /// </summary>
        void DeleteText(int index, int length);
        void InsertText(int index, string text);
        void ReplaceText(int index, int length, string text);
        void SetBold(bool bold);
        /// <summary>
        /// Overloads that take index and length format only that range.
        /// </summary>
        void SetBold(bool bold, int index, int length);
        void SetItalic(bool italic);
        void SetItalic(bool italic, int index, int length);
        void SetUnderlined(bool underlined);
        void SetUnderlined(bool underlined, int index, int length);
        void SetFontName(string fontName);
        void SetFontName(string fontName, int index, int length);
        void SetFontSize(double fontSize);
        void SetFontSize(double fontSize, int index, int length);
    }
}
