// Stand-in for OpenMP's __vcomp_fork: runs the parallel loop body once, on the calling thread,
// with the arguments it was handed (one overload for each argument list the solver forks with).
internal unsafe partial class Module1
{
	internal static void __vcomp_fork(int ifFlag, int argumentCount, void* body, float* values, int* rowIndices, int* columnStarts, cs_sparse* A, float* x, float* b)
	{
		((delegate*<float*, int*, int*, cs_sparse*, float*, float*, void>)body)(values, rowIndices, columnStarts, A, x, b);
	}

	internal static void __vcomp_fork(int ifFlag, int argumentCount, void* body, float* vec1, float alpha, float* vec2, float beta, int size)
	{
		((delegate*<float*, float, float*, float, int, void>)body)(vec1, alpha, vec2, beta, size);
	}

	internal static void __vcomp_fork(int ifFlag, int argumentCount, void* body, float* vector1, float* vector2, float* vector3, int size)
	{
		((delegate*<float*, float*, float*, int, void>)body)(vector1, vector2, vector3, size);
	}
}
