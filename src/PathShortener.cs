/*
 * Fits a path into a pixel width by keeping its first and last elements and collapsing middle
 * elements into "..." from the right, measuring with the caller's Graphics and font. Null, empty,
 * or paths with two or fewer elements come back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class PathShortener {
    
    public PathShortener() {
    }
    
    public static string ShortenPath(string path, System.Drawing.Graphics graphics, System.Drawing.Font font, int width) {
        if (String.IsNullOrEmpty(path)) {
            return path;
        }
        string separator = System.IO.Path.DirectorySeparatorChar.ToString();
        System.Collections.Generic.List<string> pathElements = new System.Collections.Generic.List<string>(path.Split(System.IO.Path.DirectorySeparatorChar));
        if (pathElements.Count <= 2) {
            return path;
        }
        string front = pathElements[0];
        string end = pathElements[pathElements.Count - 1];
        string result = path;
        pathElements.RemoveAt(0);
        pathElements.RemoveAt(pathElements.Count - 1);
        // Example: with C:\a\b\c\f.txt too wide, the loop yields C:\a\b\...\f.txt, then
        // C:\a\...\f.txt, then C:\...\f.txt, and stops once the first middle element is "..." even
        // if the result still does not fit.
        while ((graphics.MeasureString(result, font).Width > width && pathElements[0] != "...")) {
            if ((pathElements[pathElements.Count - 1] == "...")) {
                pathElements.RemoveAt(pathElements.Count - 1);
            }
            pathElements[pathElements.Count - 1] = "...";
            result = front + separator + String.Join(separator, pathElements.ToArray()) + separator + end;
        }
        return result;
    }
}
