using System;
using OblaLio.Api.V4.Geometry;

namespace OblaLio.Start
{
    /// <summary>
    /// The start: sets the host stand-in up as the application does at start-up, then makes a few
    /// public API calls and prints what each gives.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            OblaLio.Api.V4.Internal.Remoting.InitializeServer();

            Point p = Point.Create(1, 0, 0);
            Matrix m = Matrix.CreateTranslation(Vector.Create(0, 2, 0)) * Matrix.CreateScale(3, Point.Origin);
            Console.WriteLine("scale 3 then move (0, 2, 0) applied to {0}: {1}", Text(p), Text(m * p));
            Console.WriteLine("and back through the inverse: {0}", Text(m.Inverse * (m * p)));
            Frame frame = Frame.Create(Point.Create(0, 0, 5), Direction.DirY, -Direction.DirX);
            Console.WriteLine("mapping into a frame at (0, 0, 5) turned a quarter: {0}", Text(Matrix.CreateMapping(frame) * p));
            Console.WriteLine("distance (0, 0, 0)-(3, 4, 0): {0}", (Point.Create(3, 4, 0) - Point.Origin).Magnitude);
            try
            {
                Line.Create(Point.Origin, Direction.DirZ);
                Console.WriteLine("Line.Create: created");
            }
            catch (InvalidOperationException e)
            {
                Console.WriteLine("Line.Create: " + e.Message);
            }
            return 0;
        }

        static string Text(Point p)
        {
            return string.Format("({0:0.###}, {1:0.###}, {2:0.###})", p.X, p.Y, p.Z);
        }
    }
}
