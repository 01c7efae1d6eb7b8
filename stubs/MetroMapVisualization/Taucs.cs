// Stand-in for the members of TAUCS the solver calls. A taucs_ccs_matrix has the 32-bit layout
// n +0, m +4, flags +8, colptr +12, rowind +16, values +20 (float), pointers as 4-byte ints; a
// symmetric one holds its lower triangle. The factor is a dense Cholesky factor L (L·Lᵀ = A) in
// doubles: n at +0, then row-major L from +8. Matrices, factors and vectors are passed as 4-byte
// addresses, the factor slot as the address of its 4-byte field; all memory is from LowHeap.cs.
internal unsafe partial class Module1
{
	internal const int TaucsLower = 1, TaucsSymmetric = 8, TaucsSingle = 4096;
	internal const int TaucsN = 0, TaucsM = 4, TaucsFlags = 8, TaucsColumns = 12, TaucsRows = 16, TaucsValues = 20;

	internal static void taucs_ccs_free(uint A)
	{
		if (A == 0) return;
		free((uint)*(int*)(A + TaucsColumns));
		free((uint)*(int*)(A + TaucsRows));
		free((uint)*(int*)(A + TaucsValues));
		free(A);
	}

	/// <summary>
	/// With A and no right-hand side: factors A into *F (returns -1, leaving *F 0, when A is not
	/// positive definite). With right-hand sides: solves A·X = B through the factor in *F. With
	/// neither A nor right-hand sides: frees the factor in *F. Returns 0 on success.
	/// </summary>
	internal static int taucs_linsolve(int A, void** F, int nrhs, int X, int B, int options, int arg)
	{
		int* slot = (int*)F;
		if (nrhs == 0 && A == 0)
		{
			free((uint)*slot);
			*slot = 0;
			return 0;
		}
		if (nrhs == 0)
		{
			int n = *(int*)((uint)A + TaucsN);
			int* columns = (int*)*(int*)((uint)A + TaucsColumns), rows = (int*)*(int*)((uint)A + TaucsRows);
			float* values = (float*)*(int*)((uint)A + TaucsValues);
			byte* factor = (byte*)malloc((uint)(8 + 8 * n * n));
			*(int*)factor = n;
			double* L = (double*)(factor + 8);
			for (int k = 0; k < n * n; k++) L[k] = 0d;
			for (int j = 0; j < n; j++)
				for (int k = columns[j]; k < columns[j + 1]; k++)
					if (rows[k] >= j) L[rows[k] * n + j] += values[k];
			for (int j = 0; j < n; j++)
			{
				double d = L[j * n + j];
				for (int k = 0; k < j; k++) d -= L[j * n + k] * L[j * n + k];
				if (!(d > 0d)) { free((uint)factor); *slot = 0; return -1; }
				L[j * n + j] = System.Math.Sqrt(d);
				for (int i = j + 1; i < n; i++)
				{
					double s = L[i * n + j];
					for (int k = 0; k < j; k++) s -= L[i * n + k] * L[j * n + k];
					L[i * n + j] = s / L[j * n + j];
				}
			}
			*slot = (int)factor;
			return 0;
		}
		int size = *(int*)*slot;
		double* factorL = (double*)((uint)*slot + 8);
		double[] y = new double[size];
		for (int r = 0; r < nrhs; r++)
		{
			float* b = (float*)((uint)B + 4 * (uint)(r * size)), x = (float*)((uint)X + 4 * (uint)(r * size));
			for (int i = 0; i < size; i++)
			{
				double s = b[i];
				for (int k = 0; k < i; k++) s -= factorL[i * size + k] * y[k];
				y[i] = s / factorL[i * size + i];
			}
			for (int i = size - 1; i >= 0; i--)
			{
				double s = y[i];
				for (int k = i + 1; k < size; k++) s -= factorL[k * size + i] * y[k];
				y[i] = s / factorL[i * size + i];
			}
			for (int i = 0; i < size; i++) x[i] = (float)y[i];
		}
		return 0;
	}
}
