// Stand-in for the members of CSparse the solver calls, with float values and the 32-bit layout
// the solver reads: nzmax +0, m (rows) +4, n (columns) +8, p +12, i +16, x +20 as 4-byte
// pointers, nz +24 (the entry count of a triplet matrix, -1 for compressed columns). A triplet
// matrix keeps each entry's column in p; a compressed one keeps column starts there. Matrices
// are passed as their 4-byte addresses, all from the low heap (LowHeap.cs).
using System.Collections.Generic;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct cs_sparse { }

internal unsafe partial class Module1
{
	private const int CsNzMax = 0, CsRows = 4, CsColumns = 8, CsP = 12, CsI = 16, CsX = 20, CsNz = 24;

	private static int* CsField(int matrix, int offset) { return (int*)((uint)matrix + (uint)offset); }

	internal static int cs_spalloc(int m, int n, int nzmax, int values, int triplet)
	{
		int A = (int)malloc(28);
		if (nzmax < 1) nzmax = 1;
		*CsField(A, CsNzMax) = nzmax;
		*CsField(A, CsRows) = m;
		*CsField(A, CsColumns) = n;
		*CsField(A, CsP) = (int)malloc((uint)(triplet != 0 ? nzmax : n + 1) * 4);
		*CsField(A, CsI) = (int)malloc((uint)nzmax * 4);
		*CsField(A, CsX) = values != 0 ? (int)malloc((uint)nzmax * 4) : 0;
		*CsField(A, CsNz) = triplet != 0 ? 0 : -1;
		return A;
	}

	/// <summary>
	/// Adds entry (i, j) = x to a triplet matrix, doubling its room when full and widening it to
	/// hold the entry. Returns 1.
	/// </summary>
	internal static int cs_entry(int T, int i, int j, float x)
	{
		int nz = *CsField(T, CsNz);
		if (nz >= *CsField(T, CsNzMax))
		{
			int nzmax = 2 * nz;
			foreach (int field in new[] { CsP, CsI, CsX })
			{
				int grown = (int)malloc((uint)nzmax * 4);
				CopyInts((uint)*CsField(T, field), *CsField(T, field) + nz * 4, (uint)grown);
				free((uint)*CsField(T, field));
				*CsField(T, field) = grown;
			}
			*CsField(T, CsNzMax) = nzmax;
		}
		((int*)*CsField(T, CsI))[nz] = i;
		((int*)*CsField(T, CsP))[nz] = j;
		((float*)*CsField(T, CsX))[nz] = x;
		*CsField(T, CsNz) = nz + 1;
		if (i >= *CsField(T, CsRows)) *CsField(T, CsRows) = i + 1;
		if (j >= *CsField(T, CsColumns)) *CsField(T, CsColumns) = j + 1;
		return 1;
	}

	/// <summary>
	/// The compressed-column form of a triplet matrix; entries keep their order within a column
	/// and duplicates are kept, not summed.
	/// </summary>
	internal static int cs_compress(int T)
	{
		int m = *CsField(T, CsRows), n = *CsField(T, CsColumns), nz = *CsField(T, CsNz);
		int* Ti = (int*)*CsField(T, CsI), Tj = (int*)*CsField(T, CsP);
		float* Tx = (float*)*CsField(T, CsX);
		int C = cs_spalloc(m, n, nz, Tx != null ? 1 : 0, 0);
		int* Cp = (int*)*CsField(C, CsP), Ci = (int*)*CsField(C, CsI);
		float* Cx = (float*)*CsField(C, CsX);
		int[] next = new int[n + 1];
		for (int k = 0; k < nz; k++) next[Tj[k] + 1]++;
		for (int j = 0; j < n; j++) next[j + 1] += next[j];
		for (int j = 0; j <= n; j++) Cp[j] = next[j];
		for (int k = 0; k < nz; k++)
		{
			int place = next[Tj[k]]++;
			Ci[place] = Ti[k];
			if (Cx != null) Cx[place] = Tx[k];
		}
		return C;
	}

	internal static int cs_transpose(int A, int values)
	{
		int m = *CsField(A, CsRows), n = *CsField(A, CsColumns);
		int* Ap = (int*)*CsField(A, CsP), Ai = (int*)*CsField(A, CsI);
		float* Ax = (float*)*CsField(A, CsX);
		int C = cs_spalloc(n, m, Ap[n], values != 0 && Ax != null ? 1 : 0, 0);
		int* Cp = (int*)*CsField(C, CsP), Ci = (int*)*CsField(C, CsI);
		float* Cx = (float*)*CsField(C, CsX);
		int[] next = new int[m + 1];
		for (int k = 0; k < Ap[n]; k++) next[Ai[k] + 1]++;
		for (int i = 0; i < m; i++) next[i + 1] += next[i];
		for (int i = 0; i <= m; i++) Cp[i] = next[i];
		for (int j = 0; j < n; j++)
		{
			for (int k = Ap[j]; k < Ap[j + 1]; k++)
			{
				int place = next[Ai[k]]++;
				Ci[place] = j;
				if (Cx != null) Cx[place] = Ax[k];
			}
		}
		return C;
	}

	/// <summary>
	/// The product A·B of two compressed-column matrices, column by column.
	/// </summary>
	internal static int cs_multiply(cs_sparse* A, int B)
	{
		int a = (int)A;
		int m = *CsField(a, CsRows), n = *CsField(B, CsColumns);
		int* Ap = (int*)*CsField(a, CsP), Ai = (int*)*CsField(a, CsI), Bp = (int*)*CsField(B, CsP), Bi = (int*)*CsField(B, CsI);
		float* Ax = (float*)*CsField(a, CsX), Bx = (float*)*CsField(B, CsX);
		List<int> rows = new List<int>();
		List<float> sums = new List<float>();
		int[] columnStarts = new int[n + 1];
		int[] mark = new int[m];
		float[] column = new float[m];
		for (int j = 0; j < n; j++)
		{
			columnStarts[j] = rows.Count;
			for (int p = Bp[j]; p < Bp[j + 1]; p++)
			{
				for (int q = Ap[Bi[p]]; q < Ap[Bi[p] + 1]; q++)
				{
					int i = Ai[q];
					if (mark[i] != j + 1) { mark[i] = j + 1; rows.Add(i); column[i] = 0f; }
					column[i] += Ax[q] * Bx[p];
				}
			}
			for (int k = columnStarts[j]; k < rows.Count; k++) sums.Add(column[rows[k]]);
		}
		columnStarts[n] = rows.Count;
		int C = cs_spalloc(m, n, rows.Count, 1, 0);
		int* Cp = (int*)*CsField(C, CsP), Ci = (int*)*CsField(C, CsI);
		float* Cx = (float*)*CsField(C, CsX);
		for (int j = 0; j <= n; j++) Cp[j] = columnStarts[j];
		for (int k = 0; k < rows.Count; k++) { Ci[k] = rows[k]; Cx[k] = sums[k]; }
		return C;
	}

	internal static void cs_spfree(uint A)
	{
		if (A == 0) return;
		free((uint)*CsField((int)A, CsP));
		free((uint)*CsField((int)A, CsI));
		free((uint)*CsField((int)A, CsX));
		free(A);
	}

	internal static void cs_spfree(int A) { cs_spfree((uint)A); }

	internal static void cs_spfree(cs_sparse* A) { cs_spfree((uint)A); }
}
