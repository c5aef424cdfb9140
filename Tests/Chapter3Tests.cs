/*
 * Tests the dynamic-programming routines of a Program in another assembly by calling its private
 * static methods through the Reflect helper. Each call passes the exact parameter types so the
 * matching overload is bound. Outputs from ref and out parameters are written back into the args
 * array and read after the call, while Print_LCS is checked by capturing what it writes to
 * Console.
 */
using System;
using Xunit;

namespace Tests
{
    public class Chapter3Tests
    {
        /// <summary>
        /// Shared by every test in the class; the assembly is loaded once, when the class is first
        /// used.
        /// </summary>
        private static readonly Reflect P = new Reflect("001_Chapter3Neapolitan", "Chapter3__Neapolitan_.Program");
        private static readonly Type Int = typeof(int);
        /// <summary>
        /// Out and ref parameters must be given as by-ref types, or GetMethod finds no overload
        /// whose signature matches.
        /// </summary>
        private static readonly Type FloatOut = typeof(float).MakeByRefType();
        private static readonly Type TableOut = typeof(int[,]).MakeByRefType();

        [Fact]
        public void Bin2_GivesTheBinomialCoefficient()
        {
            // C(10, 3) = 10 * 9 * 8 / 6 = 120.
            Assert.Equal(120, P.Call("Bin2", new[] { Int, Int }, 10, 3));
        }

        [Fact]
        public void ParenthesizedCount_CountsTheOrdersOfFourMatrices()
        {
            // Four matrices can be grouped as ((AB)C)D, (A(BC))D, (AB)(CD), A((BC)D) and A(B(CD)),
            // which is 5 ways.
            Assert.Equal(5, P.Call("parenthesizedCount", new[] { Int }, 4));
        }

        [Fact]
        public void OptimalBST_FindsTheCheapestTreeAndItsRoot()
        {
            // Keys 1..3 with 0.7, 0.2, 0.1: key 1 at the root, key 2 below it, key 3 below that.
            object[] args = { 3, new float[] { 0, 0.7f, 0.2f, 0.1f }, null, null };
            // Index 0 of the probability array is padding, so the keys are 1..3. The cost is 0.7 *
            // 1 + 0.2 * 2 + 0.1 * 3 = 1.4.
            P.Call("Optimal_BST", new[] { Int, typeof(float[]), FloatOut, TableOut }, args);
            // Compared to 4 decimal places, which absorbs float rounding in the summed
            // probabilities.
            Assert.Equal(1.4f, (float)args[2], 4);
            // Entry [1, 3] of the root table holds the root of the whole key range 1..3.
            Assert.Equal(1, ((int[,])args[3])[1, 3]);
        }

        [Fact]
        public void OptimalBST_WithMissProbabilities_CountsTheMisses()
        {
            float[] p = { 0, 0.15f, 0.10f, 0.05f, 0.10f, 0.20f };
            float[] q = { 0.05f, 0.10f, 0.05f, 0.05f, 0.05f, 0.10f };
            // The miss array has n + 1 entries, one for each gap around the 5 keys, so this call
            // binds the five-parameter overload.
            object[] args = { 5, p, q, null, null };
            P.Call("Optimal_BST", new[] { Int, typeof(float[]), typeof(float[]), FloatOut, TableOut }, args);
            Assert.Equal(2.75f, (float)args[3], 4);
            // [1, 5] is the root of the full range, here key 2.
            Assert.Equal(2, ((int[,])args[4])[1, 5]);
        }

        [Fact]
        public void OptimalBSTKnuth_MatchesOptimalBST()
        {
            float[] p = { 0, 0.1f, 0.3f, 0.05f, 0.25f, 0.2f, 0.1f };
            Type[] types = { Int, typeof(float[]), FloatOut, TableOut };
            object[] plain = { 6, p, null, null };
            object[] knuth = { 6, p, null, null };
            P.Call("Optimal_BST", types, plain);
            P.Call("Optimal_BST_Knuth", types, knuth);
            // Only the costs are compared, and both calls get identical inputs.
            Assert.Equal((float)plain[2], (float)knuth[2], 4);
        }

        [Fact]
        public void SeqAlignment_WeighsMismatchesAndGaps()
        {
            object[] args = { "GATTC", "GCTC", null };
            // The table has one more row and column than the string lengths, so [5, 4] is the cost
            // of aligning both whole strings.
            P.Call("SeqAlignment", new[] { typeof(string), typeof(string), TableOut }, args);
            // One mismatch (A for C) costs 1 and one gap (the second T) costs 2.
            Assert.Equal(3, ((int[,])args[2])[5, 4]);
        }

        [Fact]
        public void MaxSubString_FindsTheBestRange()
        {
            // The best range is 4, -2, 5, giving 7; the -10 at the end is left out.
            Assert.Equal(7f, P.Call("MaxSubString", new[] { typeof(float[]) }, new float[] { -1, 4, -2, 5, -10 }));
            // The empty range never wins, so all-negative input gives its largest element.
            Assert.Equal(-1f, P.Call("MaxSubString", new[] { typeof(float[]) }, new float[] { -3, -1, -2 }));
        }

        [Fact]
        public void LCS_MeasuresAndPrintsTheCommonSubsequence()
        {
            object[] args = { "XAYBZ", "AQBZ", null, null };
            P.Call("LCS", new[] { typeof(string), typeof(string), TableOut, typeof(char[,]).MakeByRefType() }, args);
            Assert.Equal(3, ((int[,])args[2])[5, 4]);
            // args[3] is the direction table that LCS filled; starting from the full lengths 5 and
            // 4, Print_LCS writes the subsequence to Console.
            string printed = Reflect.Output(() => P.Call("Print_LCS", new[] { typeof(char[,]), typeof(string), Int, Int }, args[3], "XAYBZ", 5, 4));
            Assert.Equal("ABZ", printed);
        }
    } // end class Chapter3Tests
}
