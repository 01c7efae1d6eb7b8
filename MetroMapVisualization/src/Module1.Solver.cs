#pragma warning disable 1591

internal unsafe partial class Module1
{
	/// <summary>
	/// Byte offsets in LeastSquaresSparseSolver (32-bit layout, pointers as 4-byte ints).
	/// </summary>
	private const int SolverColumns = 0, SolverRows = 4, SolverNormalReady = 8, SolverFactorReady = 9;
	private const int SolverFactor = 12, SolverTaucsMatrix = 16, SolverTriplets = 20, SolverMatrix = 24;
	private const int SolverNormalMatrix = 28, SolverAtb = 32, SolverRightHandSide = 36, SolverSolution = 40;

	/// <summary>
	/// The loop bodies the parallel helpers fork.
	/// </summary>
	internal static readonly delegate*<float*, int*, int*, cs_sparse*, float*, float*, void> MultiplyColumnsBody = &MultiplyColumns;
	internal static readonly delegate*<float*, float, float*, float, int, void> ScaleAddVectorsBody = &ScaleAddVectors;
	internal static readonly delegate*<float*, float*, float*, int, void> SubtractVectorsBody = &SubtractVectors;

	/// <summary>
	/// Allocates the empty triplet matrix (rows × columns) at +20 that the caller fills with
	/// AddSolverEntry before the first solve.
	/// </summary>
	internal static void AllocateTriplets(LeastSquaresSparseSolver* solver)
	{
		byte* fields = (byte*)solver;
		int rows = *(int*)(fields + SolverRows);
		*(int*)(fields + SolverTriplets) = cs_spalloc(rows, *(int*)(fields + SolverColumns), 2 * rows, 1, 1);
	}

	internal static void AddSolverEntry(LeastSquaresSparseSolver* solver, int row, int column, float value)
	{
		cs_entry(*(int*)((byte*)solver + SolverTriplets), row, column, value);
	}

	/// <summary>
	/// Makes the TAUCS matrix at +16 from the lower triangle of the normal matrix at +28,
	/// factorizes it into +12, and forms Aᵀb in the buffer at +32 from the right-hand side at +36.
	/// An earlier matrix and factor are released first.
	/// </summary>
	internal static void FactorizeNormalMatrix(LeastSquaresSparseSolver* solver)
	{
		byte* fields = (byte*)solver;
		taucs_ccs_free((uint)*(int*)(fields + SolverTaucsMatrix));
		*(int*)(fields + SolverTaucsMatrix) = 0;
		if (*(int*)(fields + SolverFactor) != 0)
		{
			taucs_linsolve(0, (void**)(fields + SolverFactor), 0, 0, 0, 0, 0);
		}

		int normal = *(int*)(fields + SolverNormalMatrix);
		int n = *(int*)((uint)normal + 8);
		int* Np = (int*)*(int*)((uint)normal + 12), Ni = (int*)*(int*)((uint)normal + 16);
		float* Nx = (float*)*(int*)((uint)normal + 20);
		int lower = 0;
		for (int j = 0; j < n; j++)
			for (int k = Np[j]; k < Np[j + 1]; k++)
				if (Ni[k] >= j) lower++;
		byte* matrix = (byte*)malloc(24);
		*(int*)(matrix + TaucsN) = n;
		*(int*)(matrix + TaucsM) = n;
		*(int*)(matrix + TaucsFlags) = TaucsSymmetric | TaucsLower | TaucsSingle;
		int* columns = (int*)malloc((uint)(n + 1) * 4), rows = (int*)malloc((uint)lower * 4 + 4);
		float* values = (float*)malloc((uint)lower * 4 + 4);
		*(int*)(matrix + TaucsColumns) = (int)columns;
		*(int*)(matrix + TaucsRows) = (int)rows;
		*(int*)(matrix + TaucsValues) = (int)values;
		lower = 0;
		for (int j = 0; j < n; j++)
		{
			columns[j] = lower;
			for (int k = Np[j]; k < Np[j + 1]; k++)
			{
				if (Ni[k] < j) continue;
				rows[lower] = Ni[k];
				values[lower++] = Nx[k];
			}
		}
		columns[n] = lower;
		*(int*)(fields + SolverTaucsMatrix) = (int)matrix;
		taucs_linsolve((int)matrix, (void**)(fields + SolverFactor), 0, 0, 0, 0, 0);

		if (*(int*)(fields + SolverAtb) == 0)
		{
			*(int*)(fields + SolverAtb) = (int)malloc((uint)n * 4);
		}
		int A = *(int*)(fields + SolverMatrix);
		int* Ap = (int*)*(int*)((uint)A + 12), Ai = (int*)*(int*)((uint)A + 16);
		float* Ax = (float*)*(int*)((uint)A + 20);
		float* b = (float*)*(int*)(fields + SolverRightHandSide);
		float* atb = (float*)*(int*)(fields + SolverAtb);
		for (int j = 0; j < n; j++)
		{
			float sum = 0f;
			for (int k = Ap[j]; k < Ap[j + 1]; k++) sum += Ax[k] * b[Ai[k]];
			atb[j] = sum;
		}
		*(fields + SolverFactorReady) = 1;
	}

	/// <summary>
	/// Solves the normal equations into the solution at +40: a solve with the factor, then
	/// refinement steps x += F⁻¹(Aᵀb − AᵀA·x) until the residual's length is below epsilon or
	/// maxIter steps are done. Without a factor (the matrix was not positive definite) the
	/// solution is left as it is.
	/// </summary>
	internal static void SolveWithRefinement(LeastSquaresSparseSolver* solver, float epsilon, int maxIter)
	{
		byte* fields = (byte*)solver;
		if (*(int*)(fields + SolverFactor) == 0) return;
		int n = *(int*)(fields + SolverColumns);
		void** factor = (void**)(fields + SolverFactor);
		int matrix = *(int*)(fields + SolverTaucsMatrix);
		float* x = (float*)*(int*)(fields + SolverSolution);
		float* atb = (float*)*(int*)(fields + SolverAtb);
		cs_sparse* normal = (cs_sparse*)*(int*)(fields + SolverNormalMatrix);
		float* product = (float*)malloc((uint)n * 4), residual = (float*)malloc((uint)n * 4), step = (float*)malloc((uint)n * 4);

		taucs_linsolve(matrix, factor, 1, (int)x, (int)atb, 0, 0);
		for (int iteration = 0; iteration < maxIter; iteration++)
		{
			MultiplyParallel(solver, normal, x, product);
			SubtractParallel(solver, atb, product, residual, n);
			if (DotProduct(solver, residual, residual, n) <= epsilon * epsilon) break;
			taucs_linsolve(matrix, factor, 1, (int)step, (int)residual, 0, 0);
			ScaleAddParallel(solver, x, 1f, step, 1f, n);
		}

		free((uint)product);
		free((uint)residual);
		free((uint)step);
	}

	/// <summary>
	/// b = A·x for a compressed-column A (rows at +4, columns at +8).
	/// </summary>
	internal static void MultiplyColumns(float* values, int* rowIndices, int* columnStarts, cs_sparse* A, float* x, float* b)
	{
		int rows = *(int*)((byte*)A + 4), columns = *(int*)((byte*)A + 8);
		for (int i = 0; i < rows; i++) b[i] = 0f;
		for (int j = 0; j < columns; j++)
			for (int k = columnStarts[j]; k < columnStarts[j + 1]; k++)
				b[rowIndices[k]] += values[k] * x[j];
	}

	internal static void ScaleAddVectors(float* vec1, float alpha, float* vec2, float beta, int size)
	{
		for (int i = 0; i < size; i++) vec1[i] = alpha * vec1[i] + beta * vec2[i];
	}

	internal static void SubtractVectors(float* vector1, float* vector2, float* vector3, int size)
	{
		for (int i = 0; i < size; i++) vector3[i] = vector1[i] - vector2[i];
	}
}

#pragma warning restore 1591
