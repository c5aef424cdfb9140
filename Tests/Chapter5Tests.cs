/*
 * Tests the backtracking and Monte Carlo routines of a Program that keeps its working state in
 * private static fields. The helpers write those fields (n, the board, weight and profit arrays,
 * the bound and the graph) before each call. Results are read back from fields, ref arguments or
 * captured Console output. A test resets every field it relies on, because earlier tests leave
 * their values behind. The Monte Carlo tests run many times and compare the set of distinct
 * estimates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
    public class Chapter5Tests
    {
        private static readonly Reflect P = new Reflect("002_Chapter5Neapolitan", "Chapter5__Neapolitan_.Program");
        private static readonly Type Int = typeof(int);
        private static readonly Type BoolRef = typeof(bool).MakeByRefType();
        /// <summary>
        /// Short names that keep the adjacency matrices readable.
        /// </summary>
        private const bool T = true, F = false;

        /// <summary> Sizes the board arrays for n queens, as Main does. </summary>
        private static void Queens(int size)
        {
            P.Set("n", size);
            // Size + 1 entries keep indexes 1..n in range.
            P.Set("col", new int[size + 1]);
            P.Set("LeftDiag", new int[size + 1]);
            P.Set("RightDiag", new int[size + 1]);
        }

        /// <summary> Each printed board has one 1 in each of its n rows. </summary>
        private static int Boards(string printed, int size)
        {
            // Ten boards of 5 queens give 50 ones, and 50 / 5 = 10.
            return printed.Count(c => c == '1') / size;
        }

        /// <summary> Sets n, the item arrays and the bound of a knapsack, with no best yet. </summary>
        private static void Items(int[] weights, int[] profits, int capacity)
        {
            P.Set("w", weights);
            P.Set("p", profits);
            // Index 0 of both arrays is padding, so the item count is one less than the length.
            P.Set("n", weights.Length - 1);
            P.Set("W", capacity);
            // Clears the best found by an earlier test, so the search starts from nothing.
            P.Set("MaxProfit", 0);
            P.Set("NumBest", 0);
        }

        /// <summary> Joins vertices 1..n of a padded adjacency matrix and starts the circuit at 1. </summary>
        private static void Graph(int size, params int[] edges)
        {
            bool[,] mat = new bool[size + 1, size + 1];
            for (int e = 0; e < edges.Length; e += 2)
                mat[edges[e], edges[e + 1]] = mat[edges[e + 1], edges[e]] = true;
            P.Set("W_Mat", mat);
            P.Set("n", size);
            int[] vindex = new int[size];
            // The circuit is fixed to start at vertex 1, and the search fills the remaining n - 1
            // slots.
            vindex[0] = 1;
            P.Set("vindex", vindex);
        }

        /// <summary> The distinct values of a Monte Carlo estimate over many runs. </summary>
        private static SortedSet<int> Estimates(string name, Action reset)
        {
            SortedSet<int> seen = new SortedSet<int>();
            // The routines make random choices, so 300 runs give each possible path many chances
            // to appear.
            for (int run = 0; run < 300; run++)
            {
                // Runs change the fields, so they are rebuilt before every run.
                reset();
                seen.Add((int)P.Call(name, Type.EmptyTypes));
            }
            return seen;
        }

        [Fact]
        public void ExpandNQueen_PrintsEveryBoard()
        {
            Queens(5);
            // 5 queens have 10 solutions.
            Assert.Equal(10, Boards(Reflect.Output(() => P.Call("expand_NQueen", new[] { Int }, 0)), 5));
        }

        [Fact]
        public void NQueen_PrintsEveryBoard()
        {
            Queens(6);
            // 6 queens have 4 solutions.
            Assert.Equal(4, Boards(Reflect.Output(() => P.Call("NQueen", new[] { Int }, 0)), 6));
        }

        [Fact]
        public void PromisingChecks_RejectAColumnAndBothDiagonals()
        {
            Queens(3);
            int[] col = (int[])P.Get("col");
            foreach (string name in new[] { "promising", "Promising" })
            {
                // Each pair is the columns of the queens in rows 1 and 2: (1, 3) is legal, (1, 1)
                // shares a column, and (1, 2) and (2, 1) share a diagonal.
                foreach (int[] rows in new[] { new[] { 1, 3 }, new[] { 1, 1 }, new[] { 1, 2 }, new[] { 2, 1 } })
                {
                    col[1] = rows[0];
                    col[2] = rows[1];
                    // Row 1 is checked first and its result is discarded, so whatever the check
                    // keeps for row 1 is in place before row 2 is tested.
                    P.Call(name, new[] { Int }, 1);
                    Assert.Equal(rows[0] == 1 && rows[1] == 3, P.Call(name, new[] { Int }, 2));
                }
            }
        }

        [Fact]
        public void QueenFirst_PrintsOneBoard()
        {
            Queens(6);
            // args[1] is the found flag, passed by ref, which the call sets once a board is
            // printed.
            object[] args = { 0, false };
            Assert.Equal(1, Boards(Reflect.Output(() => P.Call("Queen", new[] { Int, BoolRef }, args)), 6));
            Assert.True((bool)args[1]);
        }

        [Fact]
        public void QueenCount_CountsTheNodesOfThePrunedTree()
        {
            // Root, 3 queens in row 1, 9 in row 2, and 3 below each of the 2 promising ones.
            Queens(3);
            object[] args = { 0, 0 };
            P.Call("Queen", new[] { Int, typeof(int).MakeByRefType() }, args);
            Assert.Equal(19, args[1]);
        }

        [Fact]
        public void QueenInvariant_KeepsOnlyHalfTurnBoards()
        {
            // Of the ten boards for 5 queens, 2 5 3 1 4 and 4 1 3 5 2 are unchanged by a half-turn.
            Queens(5);
            Assert.Equal(2, Boards(Reflect.Output(() => P.Call("Queen_Invariant", new[] { Int }, 0)), 5));
        }

        private static void Subsets()
        {
            // w[0] is padding; the weights 1..4 sum to 10, and the target is 5.
            P.Set("w", new[] { -1, 1, 2, 3, 4 });
            P.Set("Include", new bool[5]);
            P.Set("W", 5);
        }

        [Fact]
        public void SumOfSubsets_PrintsEverySubset()
        {
            Subsets();
            // The last argument, 10, is the total weight still available; the subsets summing to 5
            // are {1, 4} and {2, 3}.
            Assert.Equal("1 4 \n2 3 \n", Reflect.Output(() => P.Call("Sum_Of_Subsets", new[] { Int, Int, Int }, 0, 0, 10)));
        }

        [Fact]
        public void SumOfSubsetsFirst_PrintsOneSubset()
        {
            Subsets();
            object[] args = { 0, 0, 10, false };
            // The search stops after the first subset and sets the found flag.
            Assert.Equal("1 4 \n", Reflect.Output(() => P.Call("Sum_Of_Subsets", new[] { Int, Int, Int, BoolRef }, args)));
            Assert.True((bool)args[3]);
        }

        [Fact]
        public void SumOfSubsetsInList_PrintsEverySubset()
        {
            Subsets();
            List<bool> list = new List<bool> { false };
            Assert.Equal("1 4 \n2 3 \n", Reflect.Output(() => P.Call("Sum_Of_Subsets_inList", new[] { Int, Int, Int, typeof(List<bool>) }, 0, 0, 10, list)));
            // The list is back to its single padding entry once the search returns.
            Assert.Single(list);
        }

        [Fact]
        public void SetMontCarlo_VariesAboveTheRootOnMainsWeights()
        {
            SortedSet<int> seen = Estimates("Set_MontCarlo", () =>
            {
                P.Set("w", new[] { -1, 2, 10, 13, 17, 22, 42 });
                P.Set("Include", new bool[7]);
                P.Set("W", 52);
            });
            // More than one distinct value shows that different runs follow different random
            // paths.
            Assert.True(seen.Count > 1);
            Assert.True(seen.Min > 3);
        }

        [Fact]
        public void Coloring_OpensAColorOnlyForAClash()
        {
            // A triangle 0 1 2 with 3 joined to 0 alone.
            bool[,] mat =
            {
                { F, T, T, T },
                { T, F, T, F },
                { T, T, F, F },
                { T, F, F, F }
            };
            object[] args = { 4, mat, null };
            P.Call("Coloring", new[] { Int, typeof(bool[,]), typeof(int[]).MakeByRefType() }, args);
            // Vertex 0 takes color 1 and vertex 1 clashes with it, so it takes 2. Vertex 2 clashes
            // with both and needs 3, while vertex 3 touches only vertex 0 and reuses 2.
            Assert.Equal(new[] { 1, 2, 3, 2 }, args[2]);
        }

        [Fact]
        public void TwoColoring_PrintsBothColoringsOfAPathAndNoneOfATriangle()
        {
            P.Set("n", 3);
            P.Set("col", new int[4]);
            // A path 1-2-3 has exactly two colorings, and each board is followed by a blank line.
            P.Set("W_Mat", new bool[,] { { F, T, F }, { T, F, T }, { F, T, F } });
            Assert.Equal("  V1:red  V2:green  V3:red\n\n  V1:green  V2:red  V3:green\n\n",
                         Reflect.Output(() => P.Call("TwoColoring", new[] { Int }, 0)));
            // A triangle cannot be two-colored, so nothing is printed.
            P.Set("W_Mat", new bool[,] { { F, T, T }, { T, F, T }, { T, T, F } });
            Assert.Equal("", Reflect.Output(() => P.Call("TwoColoring", new[] { Int }, 0)));
        }

        [Fact]
        public void Hamiltonian_PrintsACircuitAndNoneWithoutTheClosingEdge()
        {
            // A square 1-2-3-4 closed by the edge 4-1, with a chord from 1 to 3.
            Graph(4, 1, 2, 2, 3, 3, 4, 4, 1, 1, 3);
            object[] args = { 0, false };
            Assert.Equal("\n1-->2-->3-->4-->1\n", Reflect.Output(() => P.Call("Hamiltonian", new[] { Int, BoolRef }, args)));
            // Without the edge 4-1 no circuit closes, so nothing prints and the flag stays false.
            Graph(4, 1, 2, 2, 3, 3, 4);
            args = new object[] { 0, false };
            Assert.Equal("", Reflect.Output(() => P.Call("Hamiltonian", new[] { Int, BoolRef }, args)));
            Assert.False((bool)args[1]);
        }

        [Fact]
        public void HamMontCarlo_EstimatesBothPathsOfTheTree()
        {
            // From 1 there are 2 ways on and 2 after that; half of the paths then close the
            // circuit, so the estimate is 1 + 4 + 2*4 + 4*4 = 29, or 29 + 4*4 = 45.
            SortedSet<int> seen = Estimates("Ham_MontCarlo", () => Graph(4, 1, 2, 1, 3, 2, 3, 2, 4, 3, 4));
            // Only the two estimates worked out above ever appear.
            Assert.Equal(new[] { 29, 45 }, seen);
        }

        [Fact]
        public void HamiltonianLeastCost_KeepsTheCheapestWholeCircuit()
        {
            // A complete graph on 4 vertices.
            Graph(4, 1, 2, 1, 3, 1, 4, 2, 3, 2, 4, 3, 4);
            int[,] weight = new int[5, 5];
            for (int i = 1; i <= 4; i++)
                for (int j = 1; j <= 4; j++)
                    weight[i, j] = 1;
            // Any circuit avoiding the edge 1-4 costs 4, for example 1-2-4-3-1; one that uses it
            // costs at least 53.
            weight[1, 4] = weight[4, 1] = 50;
            // 1000000 is the starting best cost, passed by ref; the int[4] receives the best
            // vertex order.
            object[] args = { 0, weight, 1000000, new int[4] };
            P.Call("Hamiltonian_LeastCost", new[] { Int, typeof(int[,]), typeof(int).MakeByRefType(), typeof(int[]) }, args);
            Assert.Equal(4, args[2]);
            Assert.Equal(new[] { 1, 2, 4, 3 }, args[3]);
        }

        [Fact]
        public void Knapsack_SortsTheItemsAndFindsTheBestLoad()
        {
            // Greedy by ratio would take weights 2 and 3 for 72; weights 3 and 4 give 82.
            int[] w = { 0, 4, 3, 2 };
            int[] p = { 0, 40, 42, 30 };
            Items(w, p, 7);
            // Sorting by profit per unit of weight gives 30/2 = 15, 42/3 = 14, 40/4 = 10. Both
            // arrays are reordered in place.
            P.Call("Kna_Sort", new[] { typeof(int[]), typeof(int[]) }, w, p);
            Assert.Equal(new[] { 0, 2, 3, 4 }, w);
            P.Set("Include", new bool[4]);
            P.Set("BestSet", new bool[4]);
            P.Call("Knapsack", new[] { Int, Int, Int, typeof(bool) }, 0, 0, 0, true);
            Assert.Equal(82, P.Get("MaxProfit"));
            // After the sort, items 2 and 3 are the weights 3 and 4.
            Assert.Equal(new[] { F, F, T, T }, P.Get("BestSet"));
        }

        [Fact]
        public void KnaPromising_BoundsByAFractionOfTheNextItem()
        {
            // Weights 2 and 3 give 72, and 2 of the 4 units of the last item add 20.
            Items(new[] { 0, 2, 3, 4 }, new[] { 0, 30, 42, 40 }, 7);
            Type[] types = { Int, Int, Int };
            // The bound is 30 + 42 + 20 = 92; the node is promising only while the bound exceeds
            // MaxProfit, so 91 passes and 92 fails.
            P.Set("MaxProfit", 91);
            Assert.True((bool)P.Call("Kna_Promising", types, 0, 0, 0));
            P.Set("MaxProfit", 92);
            Assert.False((bool)P.Call("Kna_Promising", types, 0, 0, 0));
            P.Set("MaxProfit", 0);
            // At weight 7 the knapsack is full, so the node fails even against a MaxProfit of 0.
            Assert.False((bool)P.Call("Kna_Promising", types, 1, 30, 7));
        }

        [Fact]
        public void KnapsackInList_FindsTheBestLoad()
        {
            Items(new[] { 0, 2, 3, 4 }, new[] { 0, 30, 42, 40 }, 7);
            // The include list starts with a padding entry for index 0; the best list comes back
            // through the ref argument.
            object[] args = { 0, 0, 0, new List<bool> { false }, new List<bool>() };
            P.Call("Knapsack_inList", new[] { Int, Int, Int, typeof(List<bool>), typeof(List<bool>).MakeByRefType() }, args);
            Assert.Equal(82, P.Get("MaxProfit"));
            // Skipping the padding, items 2 and 3 (weights 3 and 4) give 42 + 40 = 82.
            Assert.Equal(new[] { F, T, T }, ((List<bool>)args[4]).Skip(1));
        }

        [Fact]
        public void KnaMontCarlo_EstimatesBothPathsOfTheTree()
        {
            // Both children of the root are promising. Taking item 1 leaves one promising child
            // a level (3 + 4 + 4 = 11); leaving it gives two at the next level (3 + 4 + 8 = 15).
            SortedSet<int> seen = Estimates("Kna_MontCarlo", () =>
            {
                Items(new[] { 0, 1, 1, 2 }, new[] { 0, 3, 2, 2 }, 2);
                P.Set("Include", new bool[4]);
            });
            // Only the two estimates worked out above ever appear.
            Assert.Equal(new[] { 11, 15 }, seen);
        }
    } // end class Chapter5Tests
}
