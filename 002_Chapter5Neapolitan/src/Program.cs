/*
 * Runs a series of backtracking exercises from Main: n-queens, sum of subsets, graph coloring,
 * Hamiltonian circuits and 0-1 knapsack, plus Monte Carlo estimates of how many nodes some of
 * these search trees hold. The searches share static fields such as col, w, p, W, n, Include,
 * vindex and W_Mat, so Main resets them before each section. The queen, subset and knapsack arrays
 * are indexed from 1, with slot 0 as a placeholder. Each recursive search sets the next slot,
 * checks it with a promising test, and then prints, records the best result or descends. The Monte
 * Carlo routines walk one random path, using RandomSet to pick among the promising children at
 * each level.
 */
using System;
using System.Collections.Generic;

namespace Chapter5__Neapolitan_
{
    /// <summary>
    /// Bag of up to 10000 ints, filled by Insert and sampled with replacement by GetRand; the Monte
    /// Carlo routines build a fresh one per level to hold the labels of the promising children.
    /// </summary>
    class RandomSet
    {
        private int[] data;
        private int index;
        // One generator serves every bag, so picks made close together are still independent.
        private static Random random = new Random();

        public RandomSet()
        {
            data = new int[10000];
            index = 0;
        }

        public void Insert(int x)
        {
            // There is no bounds check, so a 10001st Insert throws IndexOutOfRangeException from
            // the fixed array.
            data[index] = x;
            index++;
        }

        public bool IsEmpty()
        {
            return (index == 0);
        }

        /// <summary>
        /// Picks a uniform index below the count of inserted values, so each inserted value,
        /// duplicates counted separately, is equally likely. An empty bag yields 0, and the callers
        /// only draw when m is nonzero.
        /// </summary>
        public int GetRand()
        {
            if (!IsEmpty())
            {
                return data[random.Next(index)];
            }
            else
                return 0;
        }

    }

    class Program
    {
        /// <summary>
        /// col[r] is the column of the queen in row r, counted from 1; the two-coloring search
        /// reuses it for the color of vertex r.
        /// </summary>
        static int[] col;
        /// <summary>
        /// LeftDiag[r] and RightDiag[r] cache col[r]-r and col[r]+r for each placed row; two queens
        /// share a diagonal exactly when one of these matches.
        /// </summary>
        static int[] LeftDiag;
        static int[] RightDiag;
        static int n;
        /// <summary>
        /// Include[j] marks whether item j is taken on the current path; slot 0 is unused.
        /// </summary>
        static bool[] Include;
        /// <summary>
        /// Weights with a placeholder at index 0. The subset look-ahead assumes ascending order,
        /// and the knapsack bound needs items ordered by descending profit per weight.
        /// </summary>
        static int[] w;
        /// <summary>
        /// Target sum for the subset searches and capacity for the knapsack searches.
        /// </summary>
        static int W;
        static int[] p;
        /// <summary>
        /// Best profit found so far by the knapsack searches; the bound test compares against it,
        /// so it must be reset to 0 before each run.
        /// </summary>
        static int MaxProfit;
        static bool[] BestSet;
        static int NumBest;
        /// <summary>
        /// vindex[j] is the j-th vertex of the circuit under construction; vindex[0] holds the
        /// fixed start vertex.
        /// </summary>
        static int[] vindex;
        /// <summary>
        /// Adjacency matrix read by the coloring and Hamiltonian searches.
        /// </summary>
        static bool[,] W_Mat;
        static int startVertex;
        #region
        /// <summary>
        /// 단계 3
        /// </summary>
        static void expand_NQueen(int i)
        {
            // Tests each child before the call, so only promising placements are recursed into,
            // and a board is printed once row n is filled. Called with 0, it prints every
            // solution.
            for (int k = 1; k <= n; k++)
            {
                col[i + 1] = k;
                if (promising(i + 1))
                {
                    if (i + 1 == n)
                    {
                        print();
                    }
                    else
                    {
                        expand_NQueen(i + 1);
                    }
                }
            }
        }

        /// <summary>
        /// 단계 4
        /// </summary>
        static void NQueen(int i)
        {
            // Tests the node itself on entry, so every child is entered and rejected inside its
            // own call. For i = 0 the check loops zero times and passes.
            if (Promising(i))
            {
                if (i == n)
                {
                    print();
                }
                else
                {
                    for (int k = 1; k <= n; k++)
                    {
                        col[i + 1] = k;
                        NQueen(i + 1);
                    }
                }
            }
        }

        static bool promising(int i)
        {
            // A queen in row k attacks row i along a diagonal when the column gap equals the row
            // gap. For example, col[1]=2 and col[2]=3 give |3-2| = 1 = 2-1.
            for (int k = 1; k < i; k++)
                if (col[i] == col[k] || Math.Abs(col[i] - col[k]) == i - k)
                    return false;
            return true;
        }

        static void print()
        {
            // The board has n+1 slots per side so rows and columns can be addressed 1..n; row and
            // column 0 stay 0 and are not printed.
            int[,] arr = new int[n + 1, n + 1];

            for (int i = 1; i <= n; i++)
                arr[i, col[i]] = 1;

            for (int i = 1; i <= n; i++)
            {
                for (int j = 1; j <= n; j++)
                    Console.Write(arr[i, j] + " ");
                Console.WriteLine();
            }

            Console.WriteLine();
            Console.WriteLine();
        }

        static bool Promising(int i)
        {
            // Stores this row's diagonal keys before comparing. Earlier rows stored theirs when
            // they passed this test on the current path, so those keys match the current col
            // values. For example, col[1]=1 and col[2]=2 both give LeftDiag 0, which marks the
            // same diagonal.
            LeftDiag[i] = col[i] - i;
            RightDiag[i] = col[i] + i;

            for (int k = 1; k < i; k++)
                if (col[i] == col[k] || LeftDiag[i] == LeftDiag[k] || RightDiag[i] == RightDiag[k])
                    return false;
            return true;
        }
        #endregion
        /// <summary>
        /// 단계 8
        /// </summary>
        static void Queen(int i, ref bool isFind)
        {
            // Once a solution sets isFind, every pending call returns at this check, so only the
            // first board found is printed.
            if (!isFind)
            {
                if (Promising(i))
                {
                    if (i == n)
                    {
                        print();
                        isFind = true;
                    }
                    else
                    {
                        for (int k = 1; k <= n; k++)
                        {
                            col[i + 1] = k;
                            Queen(i + 1, ref isFind);
                        }
                    }
                }
            }
        }

        static void Queen(int i, ref int count)
        {
            // Counts every node entered, including the root and rejected nodes, then expands only
            // promising nodes above row n.
            count++;
            if (Promising(i))
            {
                if (i < n)
                {
                    for (int k = 1; k <= n; k++)
                    {
                        col[i + 1] = k;
                        Queen(i + 1, ref count);
                    }
                }
            }
        }

        #region 단계 13
        static void Sum_Of_Subsets(int i, int weight, int total)
        {
            // total is the sum of the weights not yet decided. The include branch is tried before
            // the exclude branch, so subsets print in that order.
            if (setPromising(i, weight, total))
            {
                if (weight == W)
                    Print(Include);
                else
                {
                    Include[i + 1] = true;
                    Sum_Of_Subsets(i + 1, weight + w[i + 1], total - w[i + 1]);
                    // Resetting the flag before the exclude branch also leaves it false when the
                    // call returns, so Print never sees a stale true past the current depth.
                    Include[i + 1] = false;
                    Sum_Of_Subsets(i + 1, weight, total - w[i + 1]);
                }
            }
        }

        static void Print(bool[] Include)
        {
            // Starts at 1 to skip the placeholder weight.
            for (int i = 1; i < Include.Length; i++)
                if (Include[i])
                    Console.Write(w[i] + " ");
            Console.WriteLine();
        }

        static bool setPromising(int i, int weight, int total)
        {
            // A node fails if taking every remaining weight still cannot reach W, or if the next
            // weight already overshoots; with ascending weights every later one would overshoot
            // too. The weight == W test short-circuits before w[i+1] is read. A promising parent
            // keeps its children at or below W, so at i = n only that equality can pass. Example:
            // weight 49 at i = 4 fails because 49 + 22 > 52.
            return (weight + total >= W) && (weight == W || weight + w[i + 1] <= W);
        }
        #endregion

        #region 단계 16
        /// <summary>
        /// The looser test has no look-ahead and so never reads w[i+1]. Set_MontCarlo calls it.
        /// </summary>
        static bool setPromising(int weight, int total)
        {
            return (weight + total >= W) && (weight <= W);
        }

        static void Sum_Of_Subsets(int i, int weight, int total, ref bool isFind)
        {
            // Same search as the one above, but it stops after the first subset that sums to W.
            if (!isFind)
            {
                if (setPromising(i, weight, total))
                {
                    if (weight == W)
                    {
                        isFind = true;
                        Print(Include);
                    }
                    else
                    {
                        Include[i + 1] = true;
                        Sum_Of_Subsets(i + 1, weight + w[i + 1], total - w[i + 1],ref isFind);
                        Include[i + 1] = false;
                        Sum_Of_Subsets(i + 1, weight, total - w[i + 1],ref isFind);
                    }
                }
            }
        }
        #endregion
        
        /// <summary>
        /// 단계 17
        /// </summary>
        static int Set_MontCarlo()
        {
            // Estimates the size of the sum-of-subsets tree by following one random path. i
            // collects 1 + t + m1·t + m1·m2·t + ..., where t = 2 children per node and each m is
            // the number of promising children at a level. k holds the running product of the m
            // values. m starts at 1, so the first pass adds 1·2 and gives 3.
            int i = 1;
            int k = 1;
            int m = 1;
            int t = 2;
            int index = 0;
            int weight = 0;
            // Seeds the remaining total with 106, the sum of the weights, as Main passes to the
            // sum-of-subsets calls.
            int total = 106;

            // Stops when no child is promising or when index reaches the last weight, w.Length -
            // 1.
            while ((m != 0) && (index < w.Length-1))
            {
                RandomSet S = new RandomSet();
                // At the first level, weight 0 and total 106 let both children pass, so m = 2; the
                // next pass then makes k = 2 and i = 3 + 4 = 7.
                k = k * m;
                i = i + (k * t);
                m = 0;
                Include[index + 1] = true;

                // The looser check has no look-ahead, so it never reads past the weights.
                if (setPromising(weight + w[index + 1], total - w[index + 1]))
                {
                    S.Insert(1);
                    m++;
                }
                Include[index + 1] = false;
                if (setPromising(weight, total - w[index+1]))
                {
                    S.Insert(0);
                    m++;
                }
                if (m != 0)
                {
                    int x = S.GetRand();
                    // The chosen child's undecided total drops by this weight whichever way it
                    // goes, matching the child the recursive search would visit.
                    total -= w[index + 1];
                    if (x == 1)
                    {
                        weight = weight + w[index + 1];
                        index = index + 1;
                        Include[index] = true;
                    }
                    else
                    {
                        index = index + 1;
                        Include[index] = false;
                    }
                }
            }
            return i;
        }

        #region 단계 20
        /// <summary>
        /// Greedy coloring over 0-based vertices. Each still-uncolored vertex k opens a new color,
        /// and each later uncolored vertex that is not adjacent to any member of that color joins
        /// it; L holds the current color's members. Result uses 0 for uncolored and colors from 1.
        /// With Main's matrix, color 1 takes vertices 0, 2 and 4 (5 touches 2), then color 2 takes
        /// 1, 3 and 5. The parameter n hides the static field.
        /// </summary>
        static void Coloring(int n, bool[,] Mat, out int[] Result)
        {
            int uncolored = 0;
            List<int> L = new List<int>();

            Result = new int[n];
            int color = 1;

            for (int k = 0; k < n; k++)
            {
                L.Clear();

                if (Result[k] == uncolored)
                {
                    Result[k] = color;
                    L.Add(k);
                    for (int i = k + 1; i < n; i++)
                    {
                        if (Result[i] == uncolored)
                        {
                            bool connected = false;
                            // Adjacency is checked only against members of the current color,
                            // because vertices with earlier colors cannot clash with it.
                            for (int j = 0; j < L.Count; j++)
                            {
                                int index = L[j];
                                if (Mat[i, index])
                                {
                                    connected = true;
                                }
                            }
                            if (!connected)
                            {
                                Result[i] = color;
                                L.Add(i);
                            }
                        }
                    }
                    color++;
                }
            }
        }
        #endregion

        #region 단계 24
        /// <summary>
        /// Backtracking with two colors over vertices 1..n that prints every valid coloring. The
        /// check runs on entry, so each child is given both colors before it is tested.
        /// </summary>
        static void TwoColoring(int i)
        {
            if (Color_Promising(i))
            {
                if (i == n)
                    col_print();
                else
                {
                    col[i + 1] = 1;
                    TwoColoring(i + 1);
                    col[i + 1] = 2;
                    TwoColoring(i + 1);
                }

            }

        }

        static bool Color_Promising(int i)
        {
            for (int k = 1; k < i; k++)
            {
                // W_Mat is 0-based, so vertex i of the search is row i-1. Only earlier vertices
                // are compared, because later ones are not colored yet.
                if ((W_Mat[i - 1, k - 1])
                    && (col[i] == col[k]))
                {
                    return false;
                }
            }
            return true;
        }

        static void col_print()
        {
            string colorName = string.Empty;
            // Walks col to its full length, so col must have exactly n+1 slots, as Main allocates
            // before this section.
            for (int index = 1; index < col.Length; index++)
            {

                Console.Write("  V" + index.ToString() + ":");

                if (col[index] == 1)
                {
                    colorName = "red";
                }
                else if (col[index] == 2)
                {
                    colorName = "green";
                }
                else if (col[index] == 3)
                {
                    colorName = "white";
                }
                else
                    colorName = "Color" + col[index];

                Console.Write(colorName);
            }
            Console.WriteLine("\n");
        }
        #endregion

        #region 단계 27 ~ 29
        /// <summary>
        /// Prints the n vertices of vindex in order and repeats vindex[0] to show the closing edge.
        /// </summary>
        static void Ham_Print()
        {
            Console.WriteLine();
            for (int i = 0; i < n; i++)
            {
                Console.Write(vindex[i] + "-->");
            }
            Console.WriteLine(vindex[0]);
        }

        static bool Ham_Promising(int i)
        {
            // The last position must also connect back to the start vertex. Every other position
            // must be adjacent to the one before it and must not repeat an earlier vertex, and
            // position 0 passes with no checks.
            if (i == n - 1 && W_Mat[vindex[0], vindex[n - 1]] == false)
                return false;
            else if (i > 0 && W_Mat[vindex[i - 1], vindex[i]] == false)
                return false;
            else
            {
                for (int j = 0; j < i; j++)
                {
                    if (vindex[j] == vindex[i])
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// vindex[0] is set by Main, so the search fills positions 1..n-1 with vertex numbers 1..n.
        /// These match the matrix, whose row and column 0 are empty. The search stops at the first
        /// full circuit.
        /// </summary>
        static void Hamiltonian(int i, ref bool isFind)
        {
            if (!isFind)
            {
                if (Ham_Promising(i))
                {
                    if (i == n - 1)
                    {
                        Ham_Print();
                        isFind = true;
                    }
                    else
                    {
                        for (int k = 1; k <= n; k++)
                        {
                            vindex[i + 1] = k;
                            Hamiltonian(i + 1, ref isFind);
                        }
                    }
                }
            }
        }
        #endregion

        #region 단계 31
        /// <summary>
        /// Estimates the size of the Hamiltonian search tree from one random path, with t = n
        /// children per node and the same 1 + t + m1·t + ... sum as Set_MontCarlo. At each level
        /// every vertex is tried in the next position, and the promising ones go into the bag.
        /// </summary>
        static int Ham_MontCarlo()
        {
            int i = 1;
            int k = 1;
            int m = 1;
            int t = n;
            int index = 0;

            while (m != 0)
            {
                RandomSet S = new RandomSet();
                k = k * m;
                i = i + (k * t);
                m = 0;

                // Once the path fills position n-1, this block is skipped, m stays 0 and the loop
                // ends.
                if (index < n-1)
                {
                    for (int e = 1; e <= n; e++)
                    {
                        vindex[index + 1] = e;
                        if (Ham_Promising(index + 1))
                        {
                            S.Insert(e);
                            m = m + 1;
                        }
                    }


                    if (m != 0)
                    {
                        index = index + 1;
                        // The trial loop left vindex[index] at n; this overwrites it with the
                        // random pick.
                        vindex[index] = S.GetRand();
                    }
                }
            }
            return i;
        }
        #endregion

        #region 단계 34
        /// <summary>
        /// Backtracking 0-1 knapsack over items sorted by profit per weight. Each node is first
        /// checked as a candidate answer. The bound test runs only when isRightMove is true, that
        /// is, for the root and for exclude branches; include branches skip it and go straight on.
        /// </summary>
        static void Knapsack(int i, int profit, int weight, bool isRightMove)
        {
            if (weight <= W && profit > MaxProfit)
            {
                MaxProfit = profit;
                NumBest = i;

                // BestSet needs a full copy, because Include keeps changing as the search goes on.
                Array.Copy(Include, BestSet, Include.Length);
            }

            if (isRightMove)
                if (!(Kna_Promising(i, profit, weight)))
                    return;

            if (i == n)
                return;
            Include[i + 1] = true;

            Knapsack(i + 1, profit + p[i + 1], weight + w[i + 1], false);

            Include[i + 1] = false;
            Knapsack(i + 1, profit, weight, true);
        }

        /// <summary>
        /// With no room left, no child can add profit. Otherwise the bound adds whole items after i
        /// while they fit, then a fraction of the first item that does not fit, at its profit per
        /// weight. This is an upper bound only when items are sorted by that ratio. With Main's
        /// data and W = 15 at the root, items 1-3 fit (weight 14, profit 85) and item 4 adds
        /// 1·(12/3) = 4, so the bound is 89.
        /// </summary>
        static bool Kna_Promising(int i, int profit, int weight)
        {
            if (weight >= W)
                return false;
            else
            {
                int j, k;
                float bound = profit;
                k = weight;
                for (j = i + 1; j <= n && k + w[j] <= W; j++)
                {
                    k = k + w[j];
                    bound = bound + p[j];
                }
                // j <= n means the loop stopped on an item that did not fit, not because it ran
                // out of items.
                if (j <= n)
                    bound = bound + (W - k) * (p[j] / (float)w[j]);

                return bound > MaxProfit;
            }
        }

        /// <summary>
        /// Bubble sort of items 1..n by profit per weight, descending, swapping p and w together so
        /// each pair stays matched; slot 0 is skipped. It reads the static n, which must already
        /// equal w.Length - 1. Main's data is already in order (ratios 10, 6, 5, 4, 3), so no swap
        /// happens.
        /// </summary>
        static void Kna_Sort(int[] w, int[] p)
        {
            float[] EPV = new float[n + 1];

            for (int i = 1; i < EPV.Length; i++)
                EPV[i] = p[i] / (float)w[i];

            for (int i = 1; i < EPV.Length; i++)
            {

                for (int j = 1; j < EPV.Length - i; j++)
                {
                    if (EPV[j] < EPV[j + 1])
                    {
                        float tepvSwap = EPV[j];
                        EPV[j] = EPV[j + 1];
                        EPV[j + 1] = tepvSwap;

                        int tempSwap = p[j];
                        p[j] = p[j + 1];
                        p[j + 1] = tempSwap;

                        tempSwap = w[j];
                        w[j] = w[j + 1];
                        w[j + 1] = tempSwap;
                    }
                }
            }
        }


        #endregion

        #region 단계 37 
        /// <summary>
        /// Monte Carlo size estimate for the knapsack tree, with t = 2, following one random path.
        /// Each child must pass Kna_Promising against the current MaxProfit, and Main resets that
        /// to 0 first. A child is therefore dropped only when its capacity is used up or its bound
        /// is not above 0.
        /// </summary>
        static int Kna_MontCarlo()
        {
            int i = 1;
            int k = 1;
            int m = 1;
            int t = 2;
            int index = 0;
            int weight = 0;
            int profit = 0;

            while ((m != 0) && (index < w.Length - 1))
            {
                RandomSet S = new RandomSet();
                k = k * m;
                i = i + (k * t);
                m = 0;
                Include[index + 1] = true;

                if (Kna_Promising(index + 1, profit + p[index + 1], weight + w[index + 1]))
                {
                    S.Insert(1);
                    m++;
                }
                Include[index + 1] = false;
                if (Kna_Promising(index + 1, profit, weight))
                {
                    S.Insert(0);
                    m++;
                }
                if (m != 0)
                {
                    int x = S.GetRand();
                    if (x == 1)
                    {
                        weight = weight + w[index + 1];
                        profit = profit + p[index + 1];
                        index = index + 1;
                        Include[index] = true;
                    }
                    else
                    {
                        index = index + 1;
                        Include[index] = false;
                    }
                }
            }

            return i;
        }

        #endregion

        #region 단계 39
        /// <summary>
        /// Finds every n-queens solution but prints only those that IsInvariant accepts.
        /// </summary>
        static void Queen_Invariant(int i)
        {
            if (Promising(i))
            {
                if (i == n)
                {
                    if (IsInvariant())
                            print();
                }
                else
                {
                    for (int k = 1; k <= n; k++)
                    {
                        col[i + 1] = k;
                        Queen_Invariant(i + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Compares each cell (i, j) with (n+1-i, n+1-j), the cell reached by turning the board
        /// half a turn, so it accepts only boards that look the same after a 180-degree rotation.
        /// For n = 8, cell (1, 3) is paired with (8, 6).
        /// </summary>
        static bool IsInvariant()
        {
            int size = n + 1;
            int[,] board = new int[size, size];

            int i = 1;
            while (i < size)
            {
                board[i, col[i]] = 1;

                i++;
            }

            for (i = 1; i < size; i++)
            {

                for (int j = 1; j < size; j++)
                {
                    if (board[i, j] != board[size - i, size - j])
                    {
                        return false;
                    }

                }
            }

            return true;
        }


        #endregion

        #region 단계 41
        /// <summary>
        /// List version of the subset search. IncludeList starts with one placeholder, so on entry
        /// at depth i it holds i+1 entries and the new decision is appended at index i+1.
        /// RemoveAt(i+1) pops it after each branch, which restores that count for the next call.
        /// </summary>
        static void Sum_Of_Subsets_inList(int i, int weight, int total, List<bool> IncludeList)
        {
            if (setPromising(i, weight, total))
            {
                if (weight == W)
                    Print(IncludeList);
                else
                {
                    IncludeList.Add(true);
                    Sum_Of_Subsets_inList(i + 1, weight + w[i + 1], total - w[i + 1], IncludeList);
                    IncludeList.RemoveAt(i + 1);
                    IncludeList.Add(false);
                    Sum_Of_Subsets_inList(i + 1, weight, total - w[i + 1], IncludeList);
                    IncludeList.RemoveAt(i + 1);
                }
            }
        }

        static void Print(List<bool> Include)
        {
            // The list holds only the decisions on the current path, so no stale entries can
            // print.
            for (int i = 1; i < Include.Count; i++)
                if (Include[i])
                    Console.Write(w[i] + " ");
            Console.WriteLine();
        }

        #endregion

        #region 단계 43
        /// <summary>
        /// Explores every Hamiltonian circuit from vindex[0] without stopping early and keeps the
        /// cheapest one in MinCircuit. Only a strictly lower cost replaces the minimum, so among
        /// equal costs the first circuit found is kept.
        /// </summary>
        static void Hamiltonian_LeastCost(int i,int[,] Weight,ref int MinCost,int[] MinCircuit)
        {
            if (Ham_Promising(i))
            {
                if (i == n - 1)
                {
                    // The cost sums the path edges and the closing edge back to the start.
                    int cost = HamCircuit_Cost(Weight);

                    if (cost < MinCost)
                    {
                        MinCost = cost;
                        Array.Copy(vindex, MinCircuit, vindex.Length);
                    }
                }
                else
                {
                    for (int k = 1; k <= n; k++)
                    {
                        vindex[i + 1] = k;
                        Hamiltonian_LeastCost(i + 1, Weight, ref MinCost, MinCircuit);
                    }
                }
            }
        }

        static int HamCircuit_Cost(int[,] Weight)
        {
            int sum = 0;
            // Weight is indexed by vertex numbers, so it needs n+1 rows and columns for vertices
            // 1..n.
            for (int i = 1; i < vindex.Length; i++)
            {
                sum +=  Weight[vindex[i - 1], vindex[i]];
            }
            sum += Weight[vindex[vindex.Length - 1], vindex[0]];

            return sum;
        }
        #endregion

        #region 단계 44
        /// <summary>
        /// List version of the knapsack search. Unlike Knapsack, it checks the bound on every node
        /// before trying both children, and the i &lt; n test stops expansion at the last item.
        /// </summary>
        static void Knapsack_inList(int i, int profit, int weight, List<bool> IncludeList,ref List<bool> BestSetList)
        {
            if (weight <= W && profit > MaxProfit)
            {
                MaxProfit = profit;
                NumBest = i;
                // The best list copies only the decided entries, so it is padded with false up to
                // w.Length and the undecided items print as false.
                BestSetList = new List<bool>(IncludeList);
                while (BestSetList.Count < w.Length)
                    BestSetList.Add(false);
            }

            if (Kna_Promising(i, profit, weight) && i < n)
            {
                IncludeList.Add(true);
                Knapsack_inList(i + 1, profit + p[i + 1], weight + w[i + 1], IncludeList,ref BestSetList);
                IncludeList.RemoveAt(i + 1);
                IncludeList.Add(false);
                Knapsack_inList(i + 1, profit, weight, IncludeList,ref BestSetList);
                IncludeList.RemoveAt(i + 1);
            }
        }
        #endregion

        static void Main(string[] args)
        {

            // Short names keep the adjacency tables compact.
            bool T = true, F = false;

            Console.WriteLine("-------------------------------------------------------------// 3,4");

            // Four queens; the arrays get n+1 slots because rows are numbered from 1.
            n = 4;
            Console.WriteLine();
            col = new int[n + 1];
            LeftDiag = new int[n + 1];
            RightDiag = new int[n + 1];
            expand_NQueen(0);
            NQueen(0);
            
            Console.WriteLine("-------------------------------------------------------------// 8");

            bool esc = false;
            Queen(0, ref esc);
            Console.WriteLine("-------------------------------------------------------------// 12");
            int count = 0;
            Queen(0, ref count);
            Console.WriteLine(count);
            Console.WriteLine("-------------------------------------------------------------// 13");
            // The placeholder is at index 0, and the weights are ascending as setPromising's
            // look-ahead requires.
            w = new int[] { -1, 2, 10, 13, 17, 22, 42 };
            Include = new bool[w.Length];
            W = 52;

            Sum_Of_Subsets(0, 0, 106);
            Console.WriteLine("-------------------------------------------------------------// 16");

            esc = false;
            Sum_Of_Subsets(0, 0, 106, ref esc);
            Console.WriteLine("-------------------------------------------------------------// 17");
            Console.WriteLine(Set_MontCarlo());
            Console.WriteLine("-------------------------------------------------------------// 20");
            bool[,] mat = new bool[6, 6]
            {
                {F,T,F,T,F,F},
                {T,F,T,F,T,F},
                {F,T,F,F,F,T},
                {T,F,F,F,T,F},
                {F,T,F,T,F,T},
                {F,F,T,F,T,F}
            };

            W_Mat = mat;
            // n now counts the six graph vertices, and col is resized so col_print shows one color
            // per vertex.
            n = mat.GetLength(0);
            
            col = new int[n+1];
            int[] result;
            Coloring(n, mat, out result);

            for (int k = 0; k < result.Length; k++)
            {
                Console.Write("V" + (k + 1) + ":Color" + result[k] + ", ");
            }
            Console.WriteLine();

            Console.WriteLine("-------------------------------------------------------------// 24");
            TwoColoring(0);

            Console.WriteLine("-------------------------------------------------------------// 27,28,29");

            // Row and column 0 are empty so vertex numbers 1..12 index the matrix directly; n is
            // therefore one less than its size.
            mat = new bool[13, 13]
            {
                {F,F,F,F,F,F,F,F,F,F,F,F,F},
                {F,F,T,F,F,T,F,F,F,F,F,F,F},
                {F,T,F,T,F,F,F,T,T,F,F,F,F},
                {F,F,T,F,T,F,F,F,T,F,F,F,F},
                {F,F,F,T,F,F,F,F,F,T,F,F,F},
                {F,T,F,F,F,F,T,F,F,F,T,F,F},
                {F,F,F,F,F,T,F,T,F,F,F,T,F},
                {F,F,T,F,F,F,T,F,T,F,F,F,F},
                {F,F,T,T,F,F,F,T,F,T,F,F,T},
                {F,F,F,F,T,F,F,F,T,F,F,F,T},
                {F,F,F,F,F,T,F,F,F,F,F,T,F},
                {F,F,F,F,F,F,T,F,F,F,T,F,T},
                {F,F,F,F,F,F,F,F,T,T,F,T,F}
            };

            W_Mat = mat;
            n = W_Mat.GetLength(0)-1;
            vindex = new int[n];
            startVertex = 1;
            vindex[0] = startVertex;

            esc = false;
            Hamiltonian(0, ref esc);
            Console.WriteLine("-------------------------------------------------------------// 31");
            Console.WriteLine(Ham_MontCarlo());
            Console.WriteLine("-------------------------------------------------------------// 34,36");
            // Slot 0 is a placeholder in both arrays. n must be set before Kna_Sort, which reads
            // it.
            w = new int[] { 0, 2, 5, 7, 3, 1 };
            p = new int[] { 0, 20, 30, 35, 12, 3 };
            n = w.Length - 1;
            W = 15;
            NumBest = 0;
            MaxProfit = 0;
            Kna_Sort(w, p);
            Include = new bool[n + 1];
            BestSet = new bool[n + 1];

            // isRightMove is true so the root gets the bound test.
            Knapsack(0, 0, 0, true);
            Console.WriteLine(MaxProfit);
            for (int k = 1; k < BestSet.Length; k++)
                Console.Write(BestSet[k] + " ");
            Console.WriteLine("\n-------------------------------------------------------------// 37");
            
            // MaxProfit is reset so the Monte Carlo bound tests do not compare against the
            // exhaustive result; Include keeps its size from above.
            NumBest = 0;
            MaxProfit = 0;
            BestSet = new bool[n+1];
            Console.WriteLine(Kna_MontCarlo());
            Console.WriteLine("-------------------------------------------------------------// 39");

            // Eight queens, with the arrays resized to match.
            n = 8;
            col = new int[n+1];
            LeftDiag = new int[n+1];
            RightDiag = new int[n+1];

            Queen_Invariant(0);
            Console.WriteLine("-------------------------------------------------------------// 41");
            w = new int[] { -1, 2, 10, 13, 17, 22, 42 };
            // The placeholder entry makes the list line up with w's 1-based items.
            List<bool> L = new List<bool>();
            L.Add(false);
            W = 52;

            Sum_Of_Subsets_inList(0, 0, 106, L);
            Console.WriteLine("-------------------------------------------------------------// 43");
            // Reuses the Hamiltonian graph left in W_Mat.
            n = W_Mat.GetLength(0)-1;
            vindex = new int[n];
            startVertex = 1;
            vindex[0] = startVertex;
            int minCost = 1000000;
            int[] minCircuit = new int[n];
            Hamiltonian_LeastCost(0, new int[n+1,n+1], ref minCost, minCircuit);
            // Copied into vindex because Ham_Print reads only that array.
            Array.Copy(minCircuit, vindex, n);
            Ham_Print();
            Console.WriteLine("-------------------------------------------------------------// 44");
            w = new int[] { 0, 2, 5, 7, 3, 1 };
            p = new int[] { 0, 20, 30, 35, 12, 3 };
            n = w.Length - 1;
            // A larger capacity for the list version of the knapsack run.
            W = 19;
            NumBest = 0;
            MaxProfit = 0;
            Kna_Sort(w, p);

            List<bool> BestSetList = new List<bool>();
            L = new List<bool>();
            L.Add(false);
            Knapsack_inList(0, 0, 0,L, ref BestSetList);
            Console.WriteLine(MaxProfit);
            for (int k = 1; k < BestSetList.Count; k++)
                Console.Write(BestSetList[k] + " ");

            Console.ReadKey();
        }
    }
}
