/*
 * xUnit tests for CircSolver that check the KoiloMatrica layout built by the constructor and that
 * Solve gives chains linked only by allowed steps. They also check getCounterRate results on
 * solved and hand-built matrices, and that two inputs leave GerosMatricos empty. AssertLayout
 * checks a constructed matrix against the parity pattern, and OneCircuit builds a matrix holding
 * one numbered chain as input for getCounterRate.
 */
using Xunit;

namespace CircuitsSolver.Tests
{
    public class CircSolverTests
    {
        //Tikrina isdestyma: vamzdeliai tik ten, kur (x + y) lyginumas tinka, pradzios vamzdelis [rn-1, 2*th-1] yra 1/1
        private static void AssertLayout(CircSolver solver, int tubeParity)
        {
            int rn = solver.RowsNumber, height = 2 * solver.TubesPerHeight;
            // The first dimension must be RowsNumber and the second 2 * TubesPerHeight.
            Assert.Equal(rn, solver.KoiloMatrica.GetLength(0));
            Assert.Equal(height, solver.KoiloMatrica.GetLength(1));
            for (int x = 0; x < rn; x++)
                for (int y = 0; y < height; y++)
                {
                    CoilTube tube = solver.KoiloMatrica[x, y];
                    // Every element must carry its own coordinates, so code can read a tube's
                    // position from the element alone.
                    Assert.Equal(x, tube.x);
                    Assert.Equal(y, tube.y);
                    // For rn = 4, height = 8 and parity 0: [3,7] sums to 10, which is even, so it
                    // must be 1/1; [0,1] sums to 1, so it must be -1; [0,0] must be 0.
                    int expected = (x + y) % 2 != tubeParity ? -1 : (x == rn - 1 && y == height - 1 ? 1 : 0);
                    Assert.Equal(expected, tube.c);
                    Assert.Equal(expected, tube.p);
                }
        }

        [Fact]
        public void Constructor_LaysOutStaggeredTubesForEvenAndOddRows()
        {
            CircSolver even = new CircSolver(4, 4, 2, 0);
            // 4 x 8 = 32 cells, and the 16 with even x + y are the expected count; with 2 in the
            // third argument, TubesPerCircuit is expected to be 8.
            Assert.Equal(16, even.NotBlankedTubes);
            Assert.Equal(8, even.TubesPerCircuit);
            AssertLayout(even, 0);

            // With three rows the tubes must sit on odd x + y cells, so the layout is checked with
            // parity 1.
            CircSolver odd = new CircSolver(3, 3, 1, 0);
            Assert.Equal(8, odd.NotBlankedTubes);
            AssertLayout(odd, 1);
        }

        [Fact]
        public void Solve_RunsEveryCircuitThroughAllItsTubesWithAllowedMoves()
        {
            CircSolver solver = new CircSolver(2, 2, 2, 0);
            solver.Solve();
            // The 2 x 4 case must have exactly one arrangement: four tubes split into c values 1
            // and 2, each chain stepping from x = 1 down-left to x = 0.
            CoilTube[,] matrica = Assert.Single(solver.GerosMatricos);
            Assert.Equal((1, 1), (matrica[1, 3].c, matrica[1, 3].p));
            Assert.Equal((1, 2), (matrica[0, 2].c, matrica[0, 2].p));
            Assert.Equal((2, 1), (matrica[1, 1].c, matrica[1, 1].p));
            Assert.Equal((2, 2), (matrica[0, 0].c, matrica[0, 0].p));

            solver = new CircSolver(4, 4, 2, 0);
            solver.Solve();
            matrica = solver.GerosMatricos[0];
            // Every step between consecutive p values must be one of these offsets; none raises y,
            // and same-y moves span two cells because tubes on one y are two x apart.
            int[][] ejimai = { new[] { -2, 0 }, new[] { -1, -1 }, new[] { 0, -2 }, new[] { 1, -1 }, new[] { 2, 0 } };
            for (int c = 1; c <= 2; c++)
            {
                // Indexed by p from 1 to 8, so slot 0 stays unused; a repeated p fails the
                // Assert.Null.
                CoilTube?[] tubes = new CoilTube?[9];
                foreach (CoilTube tube in matrica)
                    if (tube.c == c)
                    {
                        Assert.Null(tubes[tube.p]);
                        tubes[tube.p] = tube;
                    }
                for (int p = 2; p <= 8; p++)
                    Assert.Contains(ejimai, e => tubes[p].Value.x - tubes[p - 1].Value.x == e[0] && tubes[p].Value.y - tubes[p - 1].Value.y == e[1]);
                // The last tube of each chain must end at x 0 or 1.
                Assert.True(tubes[8].Value.x <= 1);
            }
            double counterRate;
            int horCount, vertCount;
            CircSolver.getCounterRate(matrica, 4, 4, 2, 8, out counterRate, out horCount, out vertCount);
            // The precision argument 4 compares both values after rounding to four decimal places.
            Assert.Equal(28.57142, counterRate, 4);//geriausias rastas, ne blogesnis

            //galimiEjimaiIS1 neatmeta pirmo galimo ejimo, o kitus atmeta nepriklausomai nuo x
            solver = new CircSolver(7, 5, 3, 0);
            solver.Solve();
            // TubesPerCircuit is passed as 11 directly rather than read from the solver.
            CircSolver.getCounterRate(solver.GerosMatricos[0], 7, 5, 3, 11, out counterRate, out horCount, out vertCount);
            Assert.Equal(34.44444, counterRate, 4);
        }

        //Sukuria viena kontura is nurodytu tasku, kiti vamzdeliai nenaudojami
        private static CoilTube[,] OneCircuit(int rn, int th, params int[][] taskai)
        {
            CoilTube[,] matrica = new CoilTube[rn, 2 * th];
            for (int x = 0; x < rn; x++)
                for (int y = 0; y < 2 * th; y++)
                    matrica[x, y] = new CoilTube { x = x, y = y, c = -1, p = -1 };
            // Point i gets c 1 and p i + 1, so the argument order sets the chain order.
            for (int i = 0; i < taskai.Length; i++)
            {
                matrica[taskai[i][0], taskai[i][1]].c = 1;
                matrica[taskai[i][0], taskai[i][1]].p = i + 1;
            }
            return matrica;
        }

        [Fact]
        public void GetCounterRate_AveragesMovesAndCountsPasses()
        {
            double counterRate;
            int horCount, vertCount;
            // Steps are (-2,0), (0,-2), (2,0): two same-y moves and one same-x move, expected as 2
            // horizontal and 1 vertical passes with a rate of 0.
            CoilTube[,] passes = OneCircuit(3, 2, new[] { 2, 3 }, new[] { 0, 3 }, new[] { 0, 1 }, new[] { 2, 1 });
            CircSolver.getCounterRate(passes, 3, 2, 1, 4, out counterRate, out horCount, out vertCount);
            Assert.Equal(0, counterRate, 4);
            Assert.Equal(2, horCount);
            Assert.Equal(1, vertCount);

            // Steps are (-1,-1), (1,-1), (-1,-1): diagonal moves count as neither pass type, yet
            // the rate is nonzero.
            CoilTube[,] diagonals = OneCircuit(2, 2, new[] { 1, 3 }, new[] { 0, 2 }, new[] { 1, 1 }, new[] { 0, 0 });
            CircSolver.getCounterRate(diagonals, 2, 2, 1, 4, out counterRate, out horCount, out vertCount);
            Assert.Equal(22.22222, counterRate, 4);
            Assert.Equal(0, horCount);
            Assert.Equal(0, vertCount);
        }

        [Fact]
        public void Solve_LeavesNoArrangementForUnknownSideOrUnsolvableCoil()
        {
            // An inspectionSide of 5 must leave GerosMatricos empty instead of throwing.
            CircSolver unknownSide = new CircSolver(4, 4, 2, 5);
            unknownSide.Solve();
            Assert.Empty(unknownSide.GerosMatricos);

            // For 6 rows, 4 per height and one circuit, Solve must return normally with an empty
            // list.
            CircSolver unsolvable = new CircSolver(6, 4, 1, 0);
            unsolvable.Solve();
            Assert.Empty(unsolvable.GerosMatricos);
        }
    }
}
