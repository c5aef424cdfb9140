/*
 * Solves a set of dynamic-programming problems and prints their answers: binomial coefficients,
 * the number of ways to parenthesize a matrix product, optimal binary search trees (plain, with
 * miss probabilities, and with Knuth's root bounds), sequence alignment cost, maximum contiguous
 * sum, and longest common subsequence. Most solvers fill a table bottom-up by range length, so
 * each cell reads only cells already finished, and return results directly or through out
 * parameters. Main runs every solver on fixed inputs in turn. LCS must run before Print_LCS, which
 * walks the direction table that LCS fills. The methods share no state.
 */
using System;

namespace Chapter3__Neapolitan_
{
    class Program
    {
        /// <summary> The Binomial Coefficient nCr. </summary>
        private static int Bin2(int n, int k)
        {
            // will contain Binomial coefficients
            int[] Values = new int[k + 1];
            // Builds Pascal's triangle one row at a time in a single array of k+1 cells; columns
            // past k are never needed for nCk. For example, Bin2(4,2) moves through the rows [1],
            // [1,1], [1,2,1], [1,3,3] and then sets Values[2] to 3+3=6. If k is greater than n, j
            // never reaches k and the result stays 0.
            for (int i = 0; i <= n; ++i) // step-1.
            {
                // j runs downward so that Values[j-1] still holds the previous row's value when it
                // is added; running upward would add a value from the current row.
                for (int j = Math.Min(i, k); j >= 0; --j) // step-2.
                    if (i == j || j == 0) // step-1.
                        Values[j] = 1;
                    else // step-3.
                        Values[j] = Values[j] + Values[j - 1];
            }
            return Values[k];
        } // end Bin2.


        /// <summary> States of parenthesized Matrix. </summary>
        private static int parenthesizedCount(int MatrixNumber)
        {
            // A single matrix has exactly one parenthesization. An input of 0 or less skips the
            // loop and returns 0.
            if (MatrixNumber == 1) // base.
                return 1;
            else
            {
                int sum = 0;
                for (int k = 1; k <= MatrixNumber - 1; k++) // including last.
                {
                    // k is the number of matrices to the left of the outermost split, and the two
                    // sides are counted independently. For 5 matrices: 1*5 + 1*2 + 2*1 + 5*1 = 14.
                    // Smaller counts are recomputed on every call, so the running time grows
                    // exponentially.
                    sum += parenthesizedCount(k) * parenthesizedCount(MatrixNumber - k);
                }
                return sum;
            }
        } // end parenthesizedCount.


        /// <summary> Optimal Binary Search Tree Problem. </summary>
        private static void Optimal_BST(int n, float[] p, out float minavg, out int[,] R)
        {
            // C and Q have n+2 rows so that C[k+1,j] with k=j=n can read row n+1. Cells C[i,i-1]
            // and Q[i,i-1] stay 0 and stand for empty subtrees. p is indexed from 1, so p[0] is
            // never read.
            float[,] C = new float[n + 2, n + 1];
            float[,] Q = new float[n + 2, n + 1];
            R = new int[n + 1, n + 1];
            // m is j-i, so each range of length m+1 reads only the shorter ranges finished on
            // earlier passes.
            for (int m = 0; m < n; ++m) // step 1.
            {
                for (int i = 1; i <= (n - m); ++i)
                {
                    int j = i + m;
                    // Large starting value so the first candidate root always replaces it; every
                    // real cost must stay below it.
                    C[i, j] = 1000000.0f;
                    // Q[i,j] is the probability total p[i]+...+p[j], extended by one key from the
                    // range that ends at j-1.
                    Q[i, j] = Q[i, j - 1] + p[j]; // step 2.
                    for (int k = i; k <= j; ++k) // step 3.
                    {
                        // Putting key k at the root costs its two subtrees plus one extra
                        // comparison for every key in the range, which is the Q[i,j] term. With
                        // p1=0.3 and p2=0.7, root 1 gives 0+0.7+1.0=1.7 and root 2 gives
                        // 0.3+0+1.0=1.3, so R[1,2]=2. The strict < keeps the first root on ties.
                        if (C[i, k - 1] + C[k + 1, j] + Q[i, j] < C[i, j])
                        {
                            C[i, j] = C[i, k - 1] + C[k + 1, j] + Q[i, j];
                            R[i, j] = k;
                        }
                    }
                }
            }
            // With n=0 this reads C[1,0], which is 0.
            minavg = C[1, n]; // step 4.
        } // end Optimal_BST().


        /// <summary> Optimal Binary Search Tree Problem. </summary>
        private static void Optimal_BST(int n, float[] p, float[] q, out float minavg, out int[,] R)
        {
            // q must hold n+1 entries, q[0] through q[n], one for each gap between and around the
            // keys.
            float[,] C = new float[n + 2, n + 1];
            float[,] U = new float[n + 2, n + 1];
            R = new int[n + 1, n + 1];
            int i = 1;
            while (i <= (n + 1))
            {
                // An empty range i..i-1 costs the miss probability of its gap instead of 0, as in
                // the single-array version.
                C[i, i - 1] = q[i - 1]; // step1.
                U[i, i - 1] = q[i - 1]; // step2.
                i = i + 1;
            }
            for (int m = 0; m < n; ++m) // step3 by rangeSize.
            {
                i = 1;
                while (i <= (n - m))
                {// step 4.
                    int j = i + m;
                    C[i, j] = 1000000.0f;
                    // U[i,j] adds the keys p[i..j] and the gaps q[i-1..j]. The starting value
                    // q[i-1] comes from U[i,i-1].
                    U[i, j] = U[i, j - 1] + p[j] + q[j]; // step 5.
                    for (int k = i; k <= j; ++k) // step 6.
                    {
                        if (C[i, k - 1] + C[k + 1, j] + U[i, j] < C[i, j])
                        {
                            C[i, j] = C[i, k - 1] + C[k + 1, j] + U[i, j]; // step 7
                            R[i, j] = k; // step 8.
                        }
                    }
                    i = i + 1;
                }
            } // step 3. order end.

            minavg = C[1, n]; // step 10.
        } // end Optimal_BST().


        /// <summary> Sequences Alignment Problem. </summary>
        private static void SeqAlignment(string S1, string S2, out int[,] Matrix)
        {
            const int mcost = 1; // missmatch_cost.
            const int gcost = 2; // gap_cost.

            // Cell [i,j] holds the cheapest alignment of the first i characters of S1 with the
            // first j characters of S2.
            Matrix = new int[S1.Length + 1, S2.Length + 1];

            int mc2; // cur_missmatch_cost.
            var i = 0;
            while (i < Matrix.GetLength(0))
            {
                // Row 0 and column 0 must be filled before the main loop reads them; matching i
                // characters against nothing costs i gaps.
                Matrix[i, 0] = i * gcost;
                ++i;
            }
            i = 0;
            while (i < Matrix.GetLength(1))
            {
                Matrix[0, i] = i * gcost;
                ++i;
            }

            for (i = 1; i <= S1.Length; ++i)
            {
                var j = 1;
                while (j <= S2.Length)
                {
                    // Each cell takes the least of three options: the diagonal plus a match (0) or
                    // mismatch (1), or a step down or right plus a gap (2). For "A" against "C"
                    // this gives min(0+1, 2+2, 2+2) = 1.
                    if (S1[i - 1] == S2[j - 1])
                    { // compare to letters.
                        mc2 = 0;
                    }
                    else
                    {
                        mc2 = mcost;
                    }
                    // bring the Minimum of three figures in space.
                    Matrix[i, j] = Math.Min(Matrix[i - 1, j - 1] + mc2,
                                            Math.Min(Matrix[i - 1, j] + gcost,
                                                     Matrix[i, j - 1] + gcost));
                    ++j;
                }
            }
        } // end SeqAlignment().


        /// <summary> Optimal BST Knuth's MODIFIED Optimal Binary Search Tree Problem. </summary>
        private static void Optimal_BST_Knuth(int n, float[] p, out float minavg, out int[,] R)
        {
            float[,] C = new float[n + 2, n + 1];
            float[,] Q = new float[n + 2, n + 1];
            R = new int[n + 1, n + 1];
            for (int m = 0; m < n; ++m) // step 1.
            {
                for (int i = 1; i <= (n - m); ++i)
                {
                    int j = i + m;
                    C[i, j] = 1000000.0f;
                    Q[i, j] = Q[i, j - 1] + p[j]; // step 2.
                    // Knuth's bound limits the search to roots between R[i,j-1] and R[i+1,j]. Both
                    // were set on the previous pass, because their ranges are one key shorter. For
                    // single keys (m==0) the only root is i.
                    int low = m == 0 ? i : R[i, j - 1];
                    int high = m == 0 ? j : R[i + 1, j];
                    for (int k = low; k <= high; ++k) // step 3.
                    {
                        if (C[i, k - 1] + C[k + 1, j] + Q[i, j] < C[i, j])
                        {
                            C[i, j] = C[i, k - 1] + C[k + 1, j] + Q[i, j];
                            R[i, j] = k;
                        }
                    }
                }
            }
            minavg = C[1, n]; // step 4.
        } // end Optimal_BST_Knuth().


        /// <summary> Maximum SubString Problem. </summary>
        private static float MaxSubString(float[] number)
        {
            var n = number.Length;
            float[,] S = new float[n + 1, n + 1];
            // M has n+2 rows so that M[i+1,k] with i=k reads the sentinel in M[k+1,k].
            float[,] M = new float[n + 2, n + 1];
            int i = 1;
            while (i < M.GetLength(0)) // a step for fixing previous step.
            {
                // An empty range gets a large negative sum so that it never beats a real subrange.
                // With an empty input this sentinel in M[1,0] is what the method returns.
                M[i, i - 1] = -1000000.0f;
                ++i;
            }
            for (var m = 0; m < n; ++m) // row control.
            {
                i = 1;
                while (i <= (n - m)) // 'm' control phase 2.
                {
                    var k = i + m; // column control. // step 2.
                    // S[i,k] is the sum of elements i..k counted from 1. S[i,i-1] stays 0.
                    S[i, k] = S[i, k - 1] + number[k - 1]; // step 3.
                    M[i, k] = S[i, k]; // step 4.
                    // M[i,k] is the best of three values: the whole range, the best subrange that
                    // drops the first element, and the best subrange that drops the last. Both
                    // smaller ranges were finished on the previous pass. For {2,-6,2,-1,2} the
                    // result is 2-1+2 = 3.
                    if (M[i, k] < M[i + 1, k]) M[i, k] = M[i + 1, k]; // step 5.
                    if (M[i, k] < M[i, k - 1]) M[i, k] = M[i, k - 1]; // step 6.
                    ++i;
                }
            }
            return M[1, n];
        } // end MaxSubString().


        /// <summary> Longest common sub_sequences Problem. </summary>
        private static void LCS(string S1, string S2, out int[,] Len, out char[,] PrintKey)
        {
            // Row 0 and column 0 keep length 0 and key '\0', and the loops never write them.
            Len = new int[S1.Length + 1, S2.Length + 1];
            PrintKey = new char[S1.Length + 1, S2.Length + 1];
            for (int i = 1; i <= S1.Length; ++i)
            {
                for (int j = 1; j <= S2.Length; ++j)
                {
                    // '\\' marks a match taken diagonally. On a tie the '|' branch wins and moves
                    // up, which decides which of several equal-length subsequences is printed.
                    if (S1[i - 1] == S2[j - 1])
                    { // step 4.   // compare to letters.
                        Len[i, j] = Len[i - 1, j - 1] + 1;
                        PrintKey[i, j] = '\\';
                    }
                    else if (Len[i - 1, j] >= Len[i, j - 1]) // step 5.
                    {
                        Len[i, j] = Len[i - 1, j];
                        PrintKey[i, j] = '|';
                    }
                    else // step 6.
                    {
                        Len[i, j] = Len[i, j - 1];
                        PrintKey[i, j] = '_';
                    }
                }
            }
        } // end LCS().


        /// <summary> Construct the LCS. </summary>
        private static void Print_LCS(char[,] PrintKey, string S1, int i, int j)
        {
            // Recursion stops at row or column 0, so the blank keys there are never followed. The
            // depth can reach the sum of both string lengths.
            if (i > 0 && j > 0) // step 1.
            {
                if (PrintKey[i, j] == '\\') // step 2.
                {
                    Print_LCS(PrintKey, S1, i - 1, j - 1); // step 3.
                    // The recursive call comes before the write, so the characters print from
                    // first to last.
                    Console.Write(S1[i - 1]); // step 4.
                }
                if (PrintKey[i, j] == '|') // step 5.
                    Print_LCS(PrintKey, S1, i - 1, j);
                else if (PrintKey[i, j] == '_') // step 6.
                    Print_LCS(PrintKey, S1, i, j - 1);
            }
        } // end Print_LCS()


        private static void Main(string[] args)
        {
            Console.WriteLine("-------------------------------------------------------------// 4");
            Console.WriteLine(Bin2(50, 8));
            Console.WriteLine("-------------------------------------------------------------// 16");
            Console.WriteLine("Number of states : " + parenthesizedCount(5));
            #region [ Optimal_Binary_Search_Tree ]
            Console.WriteLine("-------------------------------------------------------------// 23,26");
            // p[0] is a placeholder, because the BST solvers index keys from 1.
            float[] p = { 0, 0.05f, 0.15f, 0.05f, 0.35f, 0.05f, 0.35f };
            // q is all zeros, so the second solver's answer should match the first.
            float[] q = new float[p.Length]; // for exercise 26.
            float minavg;
            int[,] R;
            Optimal_BST(p.Length - 1, p, out minavg, out R);
            Console.WriteLine("Answer of question 23 : " + minavg);
            Optimal_BST(p.Length - 1, p, q, out minavg, out R); // for exercise 26.
            Console.WriteLine("Answer of question 26 : " + minavg);
            Optimal_BST_Knuth(p.Length - 1, p, out minavg, out R);
            Console.WriteLine("Answer of Knuth's bound : " + minavg);
            #endregion

            #region [ Sequence_Alignment ]
            Console.WriteLine("-------------------------------------------------------------// 32");
            string S1 = "ACCATTGGGCC";
            string S2 = "ACTTGAGG";
            int[,] Matrix;
            SeqAlignment(S1, S2, out Matrix);
            Console.WriteLine("Cost : " + Matrix[S1.Length, S2.Length]);
            #endregion

            #region [ Maximum SubString ]
            Console.WriteLine("-------------------------------------------------------------// 38");
            float[] number = { 2, -6, 2, -1, 2 };
            Console.WriteLine(MaxSubString(number));
            #endregion

            #region [ Longest common sub_sequences ]
            Console.WriteLine("-------------------------------------------------------------// 39");
            S1 = "A$CMA*MN";
            S2 = "AXMC4ANB";
            int[,] Len;
            char[,] PrintKey;
            LCS(S1, S2, out Len, out PrintKey);
            Console.WriteLine("Length : " + Len[S1.Length, S2.Length]);
            // The common subsequence printed here has length 4; "ACAN" and "AMAN" both qualify,
            // and the tie rule in LCS decides which one appears.
            Print_LCS(PrintKey, S1, S1.Length, S2.Length);
            #endregion
            Console.WriteLine("\n-------------------------------------------------------------//");
            // Waits for a key press before the program ends.
            Console.ReadKey();
        } // end Main().


        private static void Print(int[,] array)
        {
            // Printing starts at row 1 and includes column 0 of every row, with each row on a new
            // line.
            for (var i = 1; i < array.GetLength(0); i++)
            {
                Console.WriteLine();
                for (int j = 0; j < array.GetLength(1); j++)
                    Console.Write("{0}   ", array[i, j]);
            }
        } // end Print().


        private static void Print(float[,] array)
        {
            for (var i = 1; i < array.GetLength(0); i++)
            {
                Console.WriteLine();
                for (int j = 0; j < array.GetLength(1); j++)
                    Console.Write("{0}   ", array[i, j]);
            }
        } // end Print().

    } // end class Program

} // end namespace Chapter3__Neapolitan_
