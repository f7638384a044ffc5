/*
 * Parses three or four integer command-line arguments into a CircSolver, prints its
 * NotBlankedTubes and TubesPerCircuit, runs Solve, and draws the first entry of GerosMatricos as a
 * text grid. It then passes that grid to the static getCounterRate and prints the rate and pass
 * counts. Solve has to run before GerosMatricos is read, and an empty list ends the run before any
 * grid is drawn.
 */
using System;

namespace CircuitsSolver.Example
{
    //Pavyzdys: koilas isdestomas, issprendziamas ir ivertinamas
    class Program
    {
        static int Main(string[] args)
        {
            // The fourth argument is optional and falls back to 0 in the constructor call below.
            if (args.Length < 3)
            {
                Console.WriteLine("Usage: CircuitsSolver.Example rows tubesPerHeight circuits [inspectionSide]");
                return 1;
            }
            // int.Parse throws a FormatException on any non-numeric argument, so bad input stops
            // the program here.
            CircSolver solver = new CircSolver(int.Parse(args[0]), int.Parse(args[1]), int.Parse(args[2]), args.Length > 3 ? int.Parse(args[3]) : 0);
            Console.WriteLine("NotBlankedTubes: " + solver.NotBlankedTubes);
            Console.WriteLine("TubesPerCircuit: " + solver.TubesPerCircuit);
            solver.Solve();
            if (solver.GerosMatricos.Count == 0)
            {
                Console.WriteLine("No arrangement found.");
                return 0;
            }
            CoilTube[,] matrica = solver.GerosMatricos[0];
            // y runs from 2 * TubesPerHeight - 1 down to 0, so the highest y is printed on the top
            // line and each x becomes one column.
            for (int y = 2 * solver.TubesPerHeight - 1; y >= 0; y--)
            {
                string eilute = "";
                for (int x = 0; x < solver.RowsNumber; x++)
                    eilute += (matrica[x, y].c == -1 ? "." : matrica[x, y].c + "/" + matrica[x, y].p).PadLeft(6);
                Console.WriteLine(eilute);
            }
            double counterRate;
            int horCount, vertCount;
            CircSolver.getCounterRate(matrica, solver.RowsNumber, solver.TubesPerHeight, solver.CircuitsNumber, solver.TubesPerCircuit, out counterRate, out horCount, out vertCount);
            Console.WriteLine("Counter rate: " + counterRate.ToString("0.00") + ", horizontal passes: " + horCount + ", vertical passes: " + vertCount);
            return 0;
        }
    }
}
