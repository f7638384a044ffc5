using System;
using System.Collections.Generic;
using System.Linq;

namespace CircuitsSolver
{
    //CircuitsSolver - Master
    public class CircSolver
    {
        public CoilTube[,] KoiloMatrica; //SVARBI SAVYBE!
        /// <summary>
        /// Vamzdeliu eiluciu skaicius.
        /// Pasiekiamas tik Get!
        /// </summary>
        public int RowsNumber { get; private set; }
        /// <summary>
        /// Kiek vamzdzliu yra aukstyje.
        /// Pasiekiamas tik Get!
        /// </summary>
        public int TubesPerHeight { get; private set; }
        /// <summary>
        /// Vamzdziu grandziu skaicius.
        /// Pasiekiamas tik Get!
        /// </summary>
        public int CircuitsNumber { get; private set; }
        /// <summary>
        /// Apzlemdymo puse.
        /// Galimos reiksmes:
        /// 0 - Viduje
        /// 1 - Isoriniu galu
        /// 2 - Vidiniu galu
        /// Pasiekiamas tik Get!
        /// </summary>
        public int InspectionSide { get; private set; }
        /// <summary>
        /// Naudojamu vamzdeliu skaicius (lyginis).
        /// Pasiekiamas tik Get!
        /// </summary>
        public int NotBlankedTubes { get; private set; }
        /// <summary>
        /// Vamzdeliu skaicius viename konture.
        /// Pasiekiamas tik Get!
        /// </summary>
        public int TubesPerCircuit { get; private set; }
        /// <summary>
        /// Kintamasis kuri sukaupia visas matricu, kur kuri nors kontura tapo uzdaras, o prevoius kontura apkirpta iki tiksliu vamzdeliu skaiciaus. Tikslesnis paaiskinimas - funkcijoje SolveIS1
        /// </summary>
        public List<CoilTube[,]> GerosMatricos = new List<CoilTube[,]>();
        /// <summary>
        /// Kintamasis kuri sukaupui visas matricu, kurios susibaige kokiuo nors tarpinem, t.y. paskutinys kontura nenusidare. Tikslesnis paaiskinimas - funkcijoje SolveIS1
        /// </summary>
        public List<CoilTube[,]> TarpinesMatricos = new List<CoilTube[,]>();

        public CircSolver(int rowsNumber, int tubesPerHeight, int circuitsNumber, int inspSide)
        {
            RowsNumber = rowsNumber;
            TubesPerHeight = tubesPerHeight;
            CircuitsNumber = circuitsNumber;
            InspectionSide = inspSide;
            // An odd tube count is rounded down to even. For example, 3 rows times 5 gives 15, so
            // 14 are used.
            NotBlankedTubes = (rowsNumber * tubesPerHeight) % 2 == 0 ? rowsNumber * tubesPerHeight : rowsNumber * tubesPerHeight - 1;
            // This is integer division; a remainder is left unused. For example, 14 tubes in 4
            // circuits gives 3 each. A circuitsNumber of 0 throws DivideByZeroException.
            TubesPerCircuit = NotBlankedTubes / circuitsNumber;

            switch (inspSide)
            {
                case 0://Apzlemdymo puse yra svyruojanti - viskas nustatoma automatiskai
                    // Width is doubled and only a checkerboard of cells are tubes; the others get
                    // c = -1.
                    KoiloMatrica = new CoilTube[rowsNumber, 2 * tubesPerHeight];
                    for (int i = 0; i < rowsNumber; i++)
                    {
                        for (int p = 0; p < 2 * TubesPerHeight; p++)
                        {
                            // Parity is chosen from rowsNumber so the corner [rowsNumber-1,
                            // 2*TubesPerHeight-1] is always a tube. For example, with 4 rows the
                            // corner sum is even, and with 3 rows it is odd.
                            if (rowsNumber % 2 == 0)
                            {
                                if ((i + p) % 2 == 0)
                                {
                                    KoiloMatrica[i, p].x = i;
                                    KoiloMatrica[i, p].y = p;
                                    KoiloMatrica[i, p].c = 0;
                                    KoiloMatrica[i, p].p = 0;
                                }
                                else
                                {
                                    KoiloMatrica[i, p].x = i;
                                    KoiloMatrica[i, p].y = p;
                                    KoiloMatrica[i, p].c = -1;
                                    KoiloMatrica[i, p].p = -1;
                                }
                            }
                            else
                            {
                                if ((i + p) % 2 != 0)
                                {
                                    KoiloMatrica[i, p].x = i;
                                    KoiloMatrica[i, p].y = p;
                                    KoiloMatrica[i, p].c = 0;
                                    KoiloMatrica[i, p].p = 0;
                                }
                                else
                                {
                                    KoiloMatrica[i, p].x = i;
                                    KoiloMatrica[i, p].y = p;
                                    KoiloMatrica[i, p].c = -1;
                                    KoiloMatrica[i, p].p = -1;
                                }
                            }
                        }
                    }
                    // The search starts at this corner as tube 1 of circuit 1.
                    KoiloMatrica[rowsNumber - 1, 2 * TubesPerHeight - 1].c = 1;
                    KoiloMatrica[rowsNumber - 1, 2 * TubesPerHeight - 1].p = 1;
                    break;
                case 1:
                    break;
                case 2:
                    break;
            }
        }//END CircSolver(int rowsNumber, int tubesPerHeight, int circuitsNumber, int inspSide)

        /// <summary>Apskaiciuoja vidutini priesprovos rodikli ir suskaiciuoja horizontalius bei vertikalius ejimus.</summary>
        /// <param name="counterRate">- Vidutinis priesprovos rodiklis.</param>
        /// <param name="horCount">- Horizontaliu ejimu skaicius.</param>
        /// <param name="vertCount">- Vertikaliu ejimu skaicius.</param>
        public static void getCounterRate(CoilTube[,] koilomatrica, int rn, int th, int cn, int tc, out double counterRate, out int horCount, out int vertCount)
        {
            // Each entry is {c, p, x, y}. Free cells (c = 0) are included but never looked up,
            // since circuits start at 1.
            List<int[]> matrixTempList = new List<int[]>();

            for (int x = 0; x < rn; x++)
            {
                for (int y = 0; y < 2 * th; y++)
                {
                    if (koilomatrica[x, y].c != -1)
                    {
                        matrixTempList.Add(new int[] { koilomatrica[x, y].c, koilomatrica[x, y].p, koilomatrica[x, y].x, koilomatrica[x, y].y });
                    }
                }
            }

            int[] firstPoint, secondPoint;

            counterRate = 0; horCount = 0; vertCount = 0;
            for (int circuitNo = 1; circuitNo <= cn; circuitNo++)
            {
                for (int tubeNo = 1; tubeNo <= tc - 1; tubeNo++)
                {
                    // First throws InvalidOperationException if any circuit lacks position tubeNo
                    // or tubeNo + 1.
                    firstPoint = (from y in matrixTempList where y[0] == circuitNo select y).Where(z => z[1] == tubeNo).First();
                    secondPoint = (from y in matrixTempList where y[0] == circuitNo select y).Where(z => z[1] == tubeNo + 1).First();

                    counterRate += crcalc(firstPoint, secondPoint);
                    horCount += horherpcalc(firstPoint, secondPoint);
                    vertCount += vertherpcalc(firstPoint, secondPoint);
                }
            }
            // This averages over every step. For example, steps scored 100 and 66.66666 give
            // 83.33333. When tc is 1, no steps run and the result is NaN.
            counterRate /= (cn * (tc - 1));
        }//END getCounterRate

        /// <summary>
        /// This counts only move 3 (same row, two columns back).
        /// </summary>
        private static int vertherpcalc(int[] fp, int[] sp)
        {
            if (sp[2] == fp[2] - 2 && sp[3] == fp[3]) return 0;
            if (sp[2] == fp[2] - 1 && sp[3] == fp[3] - 1) return 0;
            if (sp[2] == fp[2] && sp[3] == fp[3] - 2) return 1;
            if (sp[2] == fp[2] + 1 && sp[3] == fp[3] - 1) return 0;
            if (sp[2] == fp[2] + 2 && sp[3] == fp[3]) return 0;
            return 0;
        }
        /// <summary>
        /// This counts moves 1 and 5 (two rows, same column).
        /// </summary>
        private static int horherpcalc(int[] fp, int[] sp)
        {
            if (sp[2] == fp[2] - 2 && sp[3] == fp[3]) return 1;
            if (sp[2] == fp[2] - 1 && sp[3] == fp[3] - 1) return 0;
            if (sp[2] == fp[2] && sp[3] == fp[3] - 2) return 0;
            if (sp[2] == fp[2] + 1 && sp[3] == fp[3] - 1) return 0;
            if (sp[2] == fp[2] + 2 && sp[3] == fp[3]) return 1;
            return 0;
        }
        private static double crcalc(int[] fp, int[] sp)
        {
            // Scores follow moves 1 to 5: lower x scores higher. Moves 6 to 8 and anything else
            // score 0.
            if (sp[2] == fp[2] - 2 && sp[3] == fp[3]) return 100;
            if (sp[2] == fp[2] - 1 && sp[3] == fp[3] - 1) return 66.66666;
            if (sp[2] == fp[2] && sp[3] == fp[3] - 2) return 0;
            if (sp[2] == fp[2] + 1 && sp[3] == fp[3] - 1) return -66.66666;
            if (sp[2] == fp[2] + 2 && sp[3] == fp[3]) return -100;
            return 0;
        }

        #region Skaiciavimai
        /// <summary>Pagrindinis bet kurio skaiciavimo metodas.
        /// </summary>
        public void Solve()
        {
            switch (InspectionSide)
            {
                case 0:
                    // The search starts from the corner seeded in the constructor. The best full
                    // result is left in GerosMatricos.
                    SolveIS1(KoiloMatrica, RowsNumber - 1, 2 * TubesPerHeight - 1);
                    break;
                case 1:
                    break;
                case 2:
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>Rekursinis metodas skirtas visko issprendimui.
        /// Kai konturas tampa uzdaras, pilnas sprendinys lyginamas su GerosMatricos, o tarpinis - su TarpinesMatricos ir pradedamas naujas konturas.
        /// </summary>
        /// <param name="koilomatrica">- Vidinis solverio kintamasis. Kai kreipiames i ji remiames koilomatrica = KoiloMatrica</param>
        /// <param name="x">- Tasko, nuo kurio reikia atlikti ejimus, pirma koordinate</param>
        /// <param name="y">- Tasko, nuo kurio reikia atlikti ejimus, antra koordinate</param>
        private void SolveIS1(CoilTube[,] koilomatrica, int x, int y)
        {
            int[] geriausiasMasyvas = galimiEjimaiIS1(koilomatrica, x, y);
            int[] tempKoordinates = new int[2] { 0, 0 };
            foreach (int ejimoNumeris in geriausiasMasyvas)
            {
                if (ejimoNumeris != 0)
                {
                    // Each candidate move gets its own copy, so sibling branches never see each
                    // other's writes. CoilTube is a struct, so Array.Copy copies the values.
                    CoilTube[,] manomatrica = new CoilTube[RowsNumber, 2 * TubesPerHeight];
                    Array.Copy(koilomatrica, manomatrica, koilomatrica.Length);

                    tempKoordinates = AtliktiEjima(manomatrica, x, y, ejimoNumeris);

                    // The source cell holds TubesPerCircuit - 1, so the new cell just received the
                    // last number. For example, with 3 tubes per circuit the source is 2 and the
                    // target is 3.
                    if (manomatrica[x, y].p == TubesPerCircuit - 1)//Kai baigtas kontuoras
                    {
                        // A full circuit is kept only if it ends in row 0 or 1; otherwise this
                        // branch ends with nothing stored.
                        if (tempKoordinates[0] == 0 || tempKoordinates[0] == 1)
                        {
                            if (manomatrica[tempKoordinates[0], tempKoordinates[1]].c == CircuitsNumber)//Idealus hardcase
                            {
                                // This is an emptiness test. GerosMatricos never holds more than
                                // one matrix.
                                if (GerosMatricos.Count((CoilTube[,] gerosMatricos) => { return true; }) == 0)
                                {
                                    GerosMatricos.Add(manomatrica);
                                    return;
                                }
                                else
                                {
                                    double currentruleCount, savedruleCount;
                                    int temp, temp2, temp3, temp4;
                                    getCounterRate(manomatrica, RowsNumber, TubesPerHeight, CircuitsNumber, TubesPerCircuit, out currentruleCount, out temp, out temp3);
                                    getCounterRate(GerosMatricos[0], RowsNumber, TubesPerHeight, CircuitsNumber, TubesPerCircuit, out savedruleCount, out temp2, out temp4);
                                    // Ranking is a higher rate first, then fewer horizontal moves,
                                    // then fewer vertical ones. A full tie keeps the earlier
                                    // matrix. After a store the method returns, so the remaining
                                    // moves from this cell are not tried.
                                    if (currentruleCount > savedruleCount)
                                    {
                                        GerosMatricos.Clear();
                                        GerosMatricos.Add(manomatrica);
                                        return;
                                    }
                                    else if (currentruleCount == savedruleCount)
                                    {
                                        if (temp < temp2)//tikriname sovinizmus horizontaliai
                                        {
                                            GerosMatricos.Clear();
                                            GerosMatricos.Add(manomatrica);
                                            return;
                                        }
                                        else if (temp == temp2)//jei yra sovinizmas tada tikriname sovinizma vertikaliai
                                        {
                                            if (temp3 < temp4)
                                            {
                                                GerosMatricos.Clear();
                                                GerosMatricos.Add(manomatrica);
                                                return;
                                            }
                                        }
                                    }
                                }

                            }
                            else//Pradedamas kitas konturas
                            {
                                int[] head = new int[] { 0, 0 };
                                bool bol1 = false, bol2 = false;
                                // Columns are scanned from the highest y down, looking only in the
                                // last two rows. Setting i = 0 and j = -1 ends both loops at the
                                // first free cell. If none is free, head stays at [0,0].
                                for (int j = 2 * TubesPerHeight - 1; j >= 0; j--)
                                {
                                    for (int i = RowsNumber - 1; i >= Math.Max(RowsNumber - 2, 0); i--)
                                        if (manomatrica[i, j].c == 0)
                                        {
                                            head = new int[] { i, j };
                                            i = 0;
                                            j = -1;
                                        }
                                }
                                foreach (CoilTube[,] te in TarpinesMatricos)
                                {
                                    // A stored matrix matches when its end cell has the same
                                    // circuit and position as here and its head cell already holds
                                    // tube 1 of the next circuit. Such a match means the same
                                    // intermediate point was reached by another path.
                                    if ((te[tempKoordinates[0], tempKoordinates[1]].c == manomatrica[tempKoordinates[0], tempKoordinates[1]].c) && te[tempKoordinates[0], tempKoordinates[1]].p == manomatrica[tempKoordinates[0], tempKoordinates[1]].p && te[head[0], head[1]].c == te[tempKoordinates[0], tempKoordinates[1]].c + 1 && te[head[0], head[1]].p == 1)
                                    {
                                        bol1 = true;
                                        double tempOLD, tempNEW;
                                        int counterOLD, counterNEW;
                                        // The finished circuit's number is passed as the circuit
                                        // count, so only circuits 1..c are compared. counterOLD
                                        // and counterNEW are throwaway outputs here.
                                        getCounterRate(te, RowsNumber, TubesPerHeight, te[tempKoordinates[0], tempKoordinates[1]].c, TubesPerCircuit, out tempOLD, out counterOLD, out counterNEW);
                                        getCounterRate(manomatrica, RowsNumber, TubesPerHeight, te[tempKoordinates[0], tempKoordinates[1]].c, TubesPerCircuit, out tempNEW, out counterOLD, out counterNEW);
                                        if (tempNEW > tempOLD)
                                        {
                                            bol2 = true;
                                            // The break right after Remove keeps the foreach from
                                            // advancing over a changed list, which would throw
                                            // InvalidOperationException.
                                            TarpinesMatricos.Remove(te);
                                        }
                                        break;
                                    }
                                }
                                // Continue when nothing matched, or when this path beat the
                                // matched one. A match that is not better drops this branch.
                                if (!bol1 || bol2)
                                {
                                    // This matrix is added before NaujasKonturas writes the next
                                    // circuit's head cell into the same instance, so the stored
                                    // copy holds that head with p = 1, which the match test on the
                                    // stored entries relies on. Later moves work on fresh copies,
                                    // so the stored matrix stays at this state.
                                    TarpinesMatricos.Add(manomatrica);
                                    NaujasKonturas(tempKoordinates, manomatrica, head);
                                }
                            }
                        }
                    }
                    else//Jei nebaigem kontouro
                    {
                        SolveIS1(manomatrica, tempKoordinates[0], tempKoordinates[1]);
                    }
                }
            }
        }
       
        /// <summary>Pradeda nauja kontura nurodytame taske ir tesia skaiciavimus.
        /// </summary>
        /// <param name="seniTaskai">(int[2] - (int) x,y) senojo (pries atliekant ejima) ejimo koordinates</param>
        /// <param name="naujamatrica">(CoilTube[,]) matrica kuria pavyko apskaiciuoti stonu taska kuris tampa pirmas nauoja kontura</param>
        /// <param name="naujitaskai">(int[2] - (int) x,y) nauji taskai su kuriais tesiam apskaiciavimus (t.y. pradedam apsukinejimus)</param>
        private void NaujasKonturas(int[] seniTaskai, CoilTube[,] naujamatrica, int[] naujitaskai)
        {
            // This writes into the given matrix rather than into a copy.
            naujamatrica[naujitaskai[0], naujitaskai[1]].c = naujamatrica[seniTaskai[0], seniTaskai[1]].c + 1;
            naujamatrica[naujitaskai[0], naujitaskai[1]].p = 1;
            SolveIS1(naujamatrica, naujitaskai[0], naujitaskai[1]);
        }

        /// <summary>Atlieka ejima ir grazina naujo tasko koordinates.
        /// </summary>
        /// <param name="x">- (int) reiksme, kuriai atliksim ejima. x koordinate</param>
        /// <param name="y">- (int) reiksme, kuriai atliksim ejima. y koordinate</param>
        /// <param name="ejimoNumeris">Kuri atliekame (int) ejima. Taisykles apie ejimu numeraciu - prie galimiEjimaiIS1(int[,] matrica, int x, int y) metodo</param>
        /// <returns>Naujo tasko koordinates (int[2]).</returns>
        private int[] AtliktiEjima(CoilTube[,] koilomatrica, int x, int y, int ejimoNumeris)
        {
            // There are no bounds checks here, so callers rely on the galimasN tests. The target
            // gets the same circuit and the next position. Any other number returns {0,0} and
            // writes nothing.
            switch (ejimoNumeris)
            {
                case 1: koilomatrica[x - 2, y].c = koilomatrica[x, y].c; koilomatrica[x - 2, y].p = koilomatrica[x, y].p + 1; return new int[2] { x - 2, y };
                case 2: koilomatrica[x - 1, y - 1].c = koilomatrica[x, y].c; koilomatrica[x - 1, y - 1].p = koilomatrica[x, y].p + 1; return new int[2] { x - 1, y - 1 };
                case 3: koilomatrica[x, y - 2].c = koilomatrica[x, y].c; koilomatrica[x, y - 2].p = koilomatrica[x, y].p + 1; return new int[2] { x, y - 2 };
                case 4: koilomatrica[x + 1, y - 1].c = koilomatrica[x, y].c; koilomatrica[x + 1, y - 1].p = koilomatrica[x, y].p + 1; return new int[2] { x + 1, y - 1 };
                case 5: koilomatrica[x + 2, y].c = koilomatrica[x, y].c; koilomatrica[x + 2, y].p = koilomatrica[x, y].p + 1; return new int[2] { x + 2, y };
                case 6: koilomatrica[x + 1, y + 1].c = koilomatrica[x, y].c; koilomatrica[x + 1, y + 1].p = koilomatrica[x, y].p + 1; return new int[2] { x + 1, y + 1 };
                case 7: koilomatrica[x, y + 2].c = koilomatrica[x, y].c; koilomatrica[x, y + 2].p = koilomatrica[x, y].p + 1; return new int[2] { x, y + 2 };
                case 8: koilomatrica[x - 1, y + 1].c = koilomatrica[x, y].c; koilomatrica[x - 1, y + 1].p = koilomatrica[x, y].p + 1; return new int[2] { x - 1, y + 1 };
                default: return new int[2];
            }
        }

        /// <summary>
        /// Suveda galimus ejimus!
        /// </summary>
        /// <param name="x">- (int) reiksme, kuriai atliksim ejima. x koordinate</param>
        /// <param name="y">- (int) reiksme, kuriai atliksim ejima. y koordinate</param>
        /// <returns>Galimi ejimai (int[5]).</returns>
        private int[] galimiEjimaiIS1(CoilTube[,] koilomatrica, int x, int y)
        {
            // Slot k holds move number k, or 0 when that move is not possible.
            int[] ejimas = new int[5] { galimas1EjimasIS1(koilomatrica, x, y), galimas2EjimasIS1(koilomatrica, x, y), galimas3EjimasIS1(koilomatrica, x, y), galimas4EjimasIS1(koilomatrica, x, y), galimas5EjimasIS1(koilomatrica, x, y) };
            foreach (int enumeris in ejimas)
                if (enumeris != 0)
                {
                    // These are the values other than the first non-zero one. Zeros match no case.
                    foreach (int i in (from s in ejimas where s != enumeris select s))
                    {
                        switch (i)
                        {
                            case 2:
                                // If the cell reached by move 1 is free, moves 2, 4 and 5 are
                                // dropped. Move 3 is also dropped when the move 2 cell is free.
                                // The x and y tests keep the indexes in range.
                                if (x > 1 && (koilomatrica[x - 2, y].c == 0))
                                    ejimas[1] = 0; break;
                            case 3:
                                if ((x > 1 && (koilomatrica[x - 2, y].c == 0)) || (x > 0 && y > 0 && (koilomatrica[x - 1, y - 1].c == 0))) ejimas[2] = 0; break;
                            case 4:
                                if (x > 1 && (koilomatrica[x - 2, y].c == 0))
                                    ejimas[3] = 0; break;
                            case 5:
                                if (x > 1 && (koilomatrica[x - 2, y].c == 0))
                                    ejimas[4] = 0; break;
                        }
                    }
                    // Only the first non-zero candidate triggers the pruning pass.
                    break;
                }
            return ejimas;
        }//END galimiEjimaiIS1

        /// <summary>Randamas ejimas 1. Kaip ir kitur jei ejimas neimanomas, metodas graziina 0, jeigu imanomas - ejimo numeri
        /// </summary>
        private int galimas1EjimasIS1(CoilTube[,] koilomatrica, int x, int y)
        {
            if (x < 2)//Skaiciavimams islyginti
                return 0;
            else
            {
                CoilTube ejimas1 = koilomatrica[x - 2, y];
                if (ejimas1.c != 0)
                    return 0;
                else
                {
                    // The move is refused when both cells beside the step belong to the same
                    // assigned circuit. The y range test keeps y - 1 and y + 1 in bounds.
                    if (y > 0 && y < 2 * TubesPerHeight - 1 && koilomatrica[x - 1, y - 1].c == koilomatrica[x - 1, y + 1].c && koilomatrica[x - 1, y - 1].c != 0)
                        return 0;
                    // A circuit's last tube may only land in row 0 or 1.
                    if (koilomatrica[x, y].p == TubesPerCircuit - 1 && ejimas1.x > 1)
                        return 0;
                    return 1; //SVARBU galimi numeriai: 1 - ejimas1, 2 - ejimas2, 3 - ejimas3, 4 - ejimas4, 5 - ejimas5
                }
            }
        }//END galimas1EjimasIS1

        /// <summary>Randamas ejimas 2. Kaip ir kitur jei ejimas neimanomas, metodas graziina 0, jeigu imanomas - ejimo numeri
        /// </summary>
        private int galimas2EjimasIS1(CoilTube[,] koilomatrica, int x, int y)
        {
            if (x < 1 || y < 1)
                return 0;
            else
            {
                CoilTube ejimas2 = koilomatrica[x - 1, y - 1];
                if (ejimas2.c != 0)
                    return 0;
                else
                {
                    if (koilomatrica[x, y].p == TubesPerCircuit - 1 && ejimas2.x > 1)
                        return 0;
                    return 2;
                }
            }
        }//END galimas2EjimasIS1

        /// <summary>Randamas ejimas 3. Kaip ir kitur jei ejimas neimanomas, metodas graziina 0, jeigu imanomas - ejimo numeri
        /// </summary>
        private int galimas3EjimasIS1(CoilTube[,] koilomatrica, int x, int y)
        {
            if (y < 2)
                return 0;
            else
            {
                CoilTube ejimas3 = koilomatrica[x, y - 2];
                if (ejimas3.c != 0)
                    return 0;
                else
                {
                    // This is the same side-cell rule as move 1, using the cells at x - 1 and x +
                    // 1 in column y - 1.
                    if (x > 0 && x < RowsNumber - 1 && koilomatrica[x - 1, y - 1].c == koilomatrica[x + 1, y - 1].c && koilomatrica[x - 1, y - 1].c != 0)
                        return 0;
                    if (koilomatrica[x, y].p == TubesPerCircuit - 1 && ejimas3.x > 1)
                        return 0;
                    return 3;
                }
            }
        }//END galimas3EjimasIS1

        /// <summary>Randamas ejimas 4. Kaip ir kitur jei ejimas neimanomas, metodas graziina 0, jeigu imanomas - ejimo numeri
        /// </summary>
        private int galimas4EjimasIS1(CoilTube[,] koilomatrica, int x, int y)
        {
            // Rows above RowsNumber - 2 have no row x + 1.
            if (x > RowsNumber - 2 || y < 1)
                return 0;
            else
            {

                CoilTube ejimas4 = koilomatrica[x + 1, y - 1];
                if (ejimas4.c != 0)
                    return 0;
                else
                {
                    if (koilomatrica[x, y].p == TubesPerCircuit - 1 && ejimas4.x > 1)
                        return 0;
                    return 4;
                }
            }
        }//END galimas4EjimasIS1

        /// <summary>Randamas ejimas 5. Kaip ir kitur jei ejimas neimanomas, metodas graziina 0, jeigu imanomas - ejimo numeri
        /// </summary>
        private int galimas5EjimasIS1(CoilTube[,] koilomatrica, int x, int y)
        {
            // Rows above RowsNumber - 3 have no row x + 2.
            if (x > RowsNumber - 3)
                return 0;
            else
            {
                CoilTube ejimas5 = koilomatrica[x + 2, y];
                if (ejimas5.c != 0)
                    return 0;
                else
                {
                    if (y > 0 && y < 2 * TubesPerHeight - 1 && koilomatrica[x + 1, y - 1].c == koilomatrica[x + 1, y + 1].c && koilomatrica[x + 1, y - 1].c != 0)
                        return 0;
                    if (koilomatrica[x, y].p == TubesPerCircuit - 1 && ejimas5.x > 1)
                        return 0;
                    return 5;
                }
            }
        }//END galimas5EjimasIS1
        #endregion

    }//END CircSolver (Masteris)

    [Serializable]
    public struct CoilTube
    {
        /// <summary>
        /// x is the row and y the column in the doubled width.
        /// </summary>
        public int x;
        public int y;
        /// <summary>
        /// c is 0 for a free tube, -1 for no tube, and otherwise the circuit number.
        /// </summary>
        public int c;
        /// <summary>
        /// p is the 1-based order of the tube within its circuit.
        /// </summary>
        public int p;
    }
}
