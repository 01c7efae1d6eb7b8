using Xunit;

public unsafe class SolverTests
{
	/// <summary>
	/// A fresh solver for A = [1 0; 0 1; 1 1], whose normal matrix is [2 1; 1 2].
	/// </summary>
	private static LeastSquaresSparseSolver* Solver()
	{
		LeastSquaresSparseSolver* solver = (LeastSquaresSparseSolver*)Module1.malloc(44);
		for (int i = 0; i < 44; i++) ((byte*)solver)[i] = 0;
		Module1.InitializeSolver(solver, 3, 2);
		Fill(solver);
		return solver;
	}

	private static void Fill(LeastSquaresSparseSolver* solver)
	{
		Module1.AddSolverEntry(solver, 0, 0, 1f);
		Module1.AddSolverEntry(solver, 1, 1, 1f);
		Module1.AddSolverEntry(solver, 2, 0, 1f);
		Module1.AddSolverEntry(solver, 2, 1, 1f);
	}

	/// <summary>
	/// Solves for right-hand side (b0, b1, b2) and checks x against the least-squares answer.
	/// </summary>
	private static void Solve(LeastSquaresSparseSolver* solver, float b0, float b1, float b2, float x0, float x1)
	{
		float* b = (float*)Module1.malloc(12);
		b[0] = b0; b[1] = b1; b[2] = b2;
		Module1.SetCoefficients(solver, b);
		Module1.SolveIterative(solver, 0.0001f, 10);
		float* x = (float*)*(int*)((byte*)solver + 40);
		Assert.Equal(x0, x[0], 4);
		Assert.Equal(x1, x[1], 4);
	}

	[Fact]
	public void SolverFindsTheLeastSquaresAnswerAndKeepsItsMatrixForNewCoefficients()
	{
		LeastSquaresSparseSolver* solver = Solver();
		// Aᵀb = (5, 6): x = (4/3, 7/3), which no row meets exactly.
		Solve(solver, 1f, 2f, 4f, 4f / 3f, 7f / 3f);
		int normal = *(int*)((byte*)solver + 28);
		Solve(solver, 2f, 0f, 2f, 2f, 0f);
		Assert.Equal(normal, *(int*)((byte*)solver + 28));
	}

	[Fact]
	public void ReleasingTwiceLeavesTheSolverReusable()
	{
		LeastSquaresSparseSolver* solver = Solver();
		Solve(solver, 1f, 2f, 4f, 4f / 3f, 7f / 3f);
		Module1.ReleaseSolver(solver);
		Module1.ReleaseSolver(solver);
		foreach (int offset in new[] { 12, 16, 20, 24, 32, 40 }) Assert.Equal(0, *(int*)((byte*)solver + offset));
		// A block freed twice would be handed out twice: the solution and Aᵀb would share it.
		Module1.ReinitializeSolver(solver, 3, 2);
		Fill(solver);
		Solve(solver, 2f, 0f, 2f, 2f, 0f);
	}

	[Theory]
	[InlineData(1f, 0f, 1f, 0f, 1f, -1f, 1f, 1f, -1f)] // zero-length AB
	[InlineData(0f, 0f, 2f, 0f, 2f, 0f, 1f, -1f, -1f)] // C on B
	[InlineData(0f, 0f, 2f, 0f, 1f, 1f, 1f, 2f, -1f)] // C and D on one side
	[InlineData(0f, 0f, 2f, 0f, 3f, -1f, 3f, 1f, -1f)] // the line crossed beyond B
	[InlineData(0f, 0f, 2f, 0f, -1f, -1f, -1f, 1f, -1f)] // and before A
	[InlineData(1f, 1f, 5f, 1f, 2f, 3f, 2f, -1f, 0.25f)]
	[InlineData(0f, 0f, 4f, 4f, 0f, 2f, 2f, 0f, 0.25f)]
	public void LineSegmentIntersectionAcceptsOnlyAProperCrossing(float ax, float ay, float bx, float by, float cx, float cy, float dx, float dy, float ratio)
	{
		float found = -1f;
		Assert.Equal(ratio >= 0f, Module1.lineSegmentIntersection(ax, ay, bx, by, cx, cy, dx, dy, &found));
		Assert.Equal(ratio, found, 4);
	}
}
