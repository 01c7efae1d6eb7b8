internal partial class Module1 {
	/// <summary>
	/// The U1 marshalling on these predicates sends the bool to native callers as one byte.
	/// uint.MaxValue in __native_dllmain_reason means no DllMain call is in progress, and any other
	/// value counts as being inside DllMain.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsInDllMain() {
		return __native_dllmain_reason != uint.MaxValue;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsInProcessAttach() {
		return __native_dllmain_reason == 1u;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsInProcessDetach() {
		return __native_dllmain_reason == 0u;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsInVcclrit() {
		return __native_vcclrit_reason != uint.MaxValue;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsSafeForManagedCode() {
		// Managed code is allowed outside DllMain, or whenever the vcclrit reason is set, or
		// inside DllMain for reasons other than attach (1) and detach (0). For example, reason 1
		// with the vcclrit reason at uint.MaxValue returns false.
		if(!IsInDllMain()) {
			return true;
		}

		if(IsInVcclrit()) {
			return true;
		}

		return !IsInProcessAttach() && !IsInProcessDetach();
	}

	internal unsafe static int KeepAliveCallback(void* cookie) {
		// The cookie is ignored and 0 is always returned as the status.
		System.GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool NeedsInitialization() {
		// && binds tighter than ||, so this is true when per-process setup exists and hasn't run.
		// It is also true when native setup exists, hasn't run, and the native startup state is
		// still uninitialized.
		return HasPerProcess() && !Module1.InitializedPerProcess || HasNative() && !Module1.InitializedNative && __native_startup_state == __enative_startup_state.__uninitialized;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsInitialized() {
		return Module1.Initialized;
	}

	/// <summary>
	/// Each reset below puts exactly one flag or progress state back to its starting value and
	/// touches nothing else.
	/// </summary>
	internal static void ResetLoadedFlag() {
		Module1.Loaded = 0;
	}

	internal static void ResetUnloadingFlag() {
		Module1.Unloading = 0;
	}

	internal static void ClearStartedFlag() {
		Module1.Started = false;
	}

	internal static void ResetVtablesProgress() {
		Module1.VtablesProgress = CrtImplementationDetails.Progress.State.NotStarted;
	}

	internal static void ResetNativeProgress() {
		Module1.NativeProgress = CrtImplementationDetails.Progress.State.NotStarted;
	}

	internal static void ResetProcessProgress() {
		Module1.ProcessProgress = CrtImplementationDetails.Progress.State.NotStarted;
	}

	internal static void ResetDomainProgress() {
		Module1.DomainProgress = CrtImplementationDetails.Progress.State.NotStarted;
	}

	internal unsafe static void ThrowDefaultDomainLoadError(CrtImplementationDetails.LanguageSupport* support) {
		// The message is stored in the support handle before the domain is initialized. A handler
		// that reads it back with GetHandleTarget, as InitializeModule's catch blocks do, then
		// reports this stage's text if InitializeDefaultDomain throws.
		SetHandleTarget((gcroot*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		Module1.InitializeDefaultDomain();
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void RegisterUnloadHandler(CrtImplementationDetails.LanguageSupport* support) {
		// The stage message is set before registering, so a failure inside AddDomainUnloadHandler
		// is reported with this text. OnDomainUnload is the handler that later runs the exit
		// callback and drops the module reference.
		SetHandleTarget((gcroot*)support, "The C++ module failed to load during registration for the unload events.\n");
		Module1.AddDomainUnloadHandler(new System.EventHandler(Module1.OnDomainUnload));
	}

	internal static void InvokeAppExitCallback() {
		_app_exit_callback();
	}

	/// <summary>
	/// Clearing these states lets a later load start initialization again. _cexit runs only when
	/// NativeStartedByModule was set.
	/// </summary>
	internal unsafe static int RunNativeExit(void* cookie) {
		// The exit callback runs before any flag is cleared.
		_exit_callback();
		Module1.InitializedPerProcess = false;

		if(Module1.NativeStartedByModule) {
			_cexit();
			// Putting the startup state back to uninitialized is what lets NeedsInitialization
			// report the native half as pending again.
			__native_startup_state = __enative_startup_state.__uninitialized;
			Module1.NativeStartedByModule = false;
		}

		Module1.InitializedNative = false;
		return 0;
	}

	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success), System.Runtime.ConstrainedExecution.PrePrepareMethod]
	internal static void OnDomainUnload(object source, System.EventArgs arguments) {
		// Interlocked.Exchange sets Unloading to 1 and returns the old value. Only the first
		// caller that finds it 0, with Loaded nonzero, runs the body; later unload events do
		// nothing until ResetUnloadingFlag clears it.
		if(Module1.Loaded != 0 && System.Threading.Interlocked.Exchange(ref Module1.Unloading, 1) == 0) {
			// The decrement result is captured before the exit callback runs, so the teardown
			// decision uses this call's own count. A count of 1 drops to 0 and triggers
			// UninitializeDefaultDomain.
			bool lastReference = System.Threading.Interlocked.Decrement(ref Module1.ModuleReferenceCount) == 0;
			_app_exit_callback();

			if(lastReference) {
				Module1.UninitializeDefaultDomain();
			}
		}
	}

	[System.Diagnostics.DebuggerStepThrough, System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	internal unsafe static void CleanupAfterFailure(CrtImplementationDetails.LanguageSupport* support, System.Exception innerException) {
		// This undoes the reference that InitializeModule took: it decrements the count, runs the
		// app exit callback, and uninitializes the default domain on the last reference. If any of
		// that throws, the cleanup error is wrapped together with the original load error.
		try {
			bool lastReference = System.Threading.Interlocked.Decrement(ref Module1.ModuleReferenceCount) == 0;
			Module1.InvokeAppExitCallback();

			if(lastReference) {
				Module1.UninitializeDefaultDomain();
			}
		}
		catch(System.Exception ex) {
			Module1.ThrowNestedModuleLoadException(innerException, ex);
		}
		catch {
			// This untyped catch handles thrown objects that are not System.Exception, so the
			// cleanup error is passed as null.
			Module1.ThrowNestedModuleLoadException(innerException, null);
		}
	}

	[System.Diagnostics.DebuggerStepThrough, System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	internal unsafe static void InitializeModule(CrtImplementationDetails.LanguageSupport* support) {
		// referenceTaken records whether the count was incremented, so the catch blocks undo the
		// increment only when it actually happened.
		bool referenceTaken = false;
		System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();

		try {
			// The generic message goes in first. Later stages that call SetHandleTarget, such as
			// ThrowDefaultDomainLoadError and RegisterUnloadHandler, overwrite it, so the message
			// thrown names the last stage reached.
			Module1.SetHandleTarget((gcroot*)support, "The C++ module failed to load.\n");
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();

			// The increment sits in the finally of an empty try inside a prepared constrained
			// region. That makes it and the setting of referenceTaken run as one unit that a
			// thread abort cannot split.
			try {
			}
			finally {
				System.Threading.Interlocked.Increment(ref Module1.ModuleReferenceCount);
				referenceTaken = true;
			}

			Module1.InitializeLanguageSupport(support);
		}
		catch(System.Exception ex) {
			if(referenceTaken) {
				Module1.CleanupAfterFailure(support, ex);
			}

			// The handle's current text, left by the last stage that ran, becomes the load
			// exception's message, passed along with ex.
			Module1.ThrowModuleLoadException(Module1.GetHandleTarget((gcroot*)support), ex);
		}
		catch {
			if(referenceTaken) {
				Module1.CleanupAfterFailure(support, null);
			}

			Module1.ThrowModuleLoadException(Module1.GetHandleTarget((gcroot*)support), null);
		}
	}

	/// <summary>
	/// This allocates the GC handle in the support object's first word. It must run before any
	/// SetHandleTarget or GetHandleTarget on that object, and DestructLanguageSupport frees it.
	/// </summary>
	internal unsafe static CrtImplementationDetails.LanguageSupport* ConstructLanguageSupport(CrtImplementationDetails.LanguageSupport* support) {
		Module1.AllocateHandle((gcroot*)support);
		return support;
	}

	internal unsafe static void DestructLanguageSupport(CrtImplementationDetails.LanguageSupport* support) {
		Module1.FreeHandle((gcroot*)support);
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static gcroot* AllocateHandle(gcroot* slot) {
		// GCHandle.Alloc(null) creates a handle with no target yet. Its value is stored as a
		// 32-bit int in the first four bytes of the slot, and ToInt32 throws OverflowException if
		// the value doesn't fit.
		System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(int*)slot = handle.ToInt32();
		return slot;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeHandle(gcroot* slot) {
		// The handle is rebuilt from the stored int and freed, then the slot is zeroed so the
		// stale value isn't kept.
		System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)slot));
		handle.Free();
		*(int*)slot = 0;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static gcroot* SetHandleTarget(gcroot* slot, string text) {
		System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)slot));
		// The message string replaces the handle target. The slot is returned so calls can be
		// chained.
		handle.Target = text;
		return slot;
	}

	internal unsafe static string GetHandleTarget(gcroot* slot) {
		System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)slot));
		// The cast holds as long as the target is a string or null, which is true when only
		// SetHandleTarget writes it.
		return (string)handle.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static System.ValueType GetLockHandle() {
		// A non-null LockHandle is turned back into a GCHandle and boxed as ValueType. Otherwise
		// null is returned so callers can test for its absence.
		if(Module1.LockHandle != null) {
			System.IntPtr handle = new System.IntPtr(Module1.LockHandle);
			return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(handle);
		}

		return null;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void SetLockObject(object value) {
		Module1.LockHandle = null;
		Module1.StoreLockObject(value);
	}

	[System.Diagnostics.DebuggerStepThrough]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsLockCreated() {
		return Module1.GetLockObject() != null;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void AddLockReference() {
		// The first reference creates the lock object and restarts the count at 0, so the count is
		// at least 1 after every call. For example, with no lock the count becomes 1, and the next
		// call makes it 2.
		if(!Module1.IsLockCreated()) {
			object lockObject = new object();
			Module1.LockHandle = null;
			Module1.StoreLockObject(lockObject);
			Module1.LockReferenceCount = 0;
		}

		Module1.LockReferenceCount = Module1.LockReferenceCount + 1;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static void ReleaseLockReference() {
		// When the count reaches exactly 0 the lock object is freed, and the next AddLockReference
		// creates a fresh one.
		Module1.LockReferenceCount = Module1.LockReferenceCount - 1;

		if(Module1.LockReferenceCount == 0) {
			Module1.FreeLockObject();
		}
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static void EnterLock() {
		// EnterLock and ExitLock use the lock object without checking that it exists. TryEnterLock
		// and TryExitLock check IsLockCreated first.
		System.Threading.Monitor.Enter(Module1.GetLockObject());
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static void ExitLock() {
		System.Threading.Monitor.Exit(Module1.GetLockObject());
	}

	[System.Diagnostics.DebuggerStepThrough]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool TryEnterLock() {
		bool entered = false;

		// The lock is entered only if a lock object exists. The returned flag tells the caller
		// whether a matching exit is owed.
		if(Module1.IsLockCreated()) {
			System.Threading.Monitor.Enter(Module1.GetLockObject());
			entered = true;
		}

		return entered;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool TryExitLock() {
		bool exited = false;

		if(Module1.IsLockCreated()) {
			System.Threading.Monitor.Exit(Module1.GetLockObject());
			exited = true;
		}

		return exited;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool AcquireLock() {
		// A reference is added, creating the lock if needed, and the result reports whether a lock
		// object now exists.
		Module1.AddLockReference();
		return Module1.IsLockCreated();
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static void ReleaseLock() {
		// This does the same decrement-and-free as ReleaseLockReference.
		Module1.LockReferenceCount = Module1.LockReferenceCount - 1;

		if(Module1.LockReferenceCount == 0) {
			Module1.FreeLockObject();
		}
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static int _initatexit_m() {
		int result = 0;

		if(Module1.AcquireLock()) {
			// 128 bytes give 32 slots of 4 bytes, which matches the __exit_list_size of 32 below.
			// Begin and end start equal, meaning the table is empty.
			System.IntPtr table = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
			// The table address is kept in the encoded form returned by _encode_pointer, not as
			// the raw pointer.
			Module1.__onexitbegin_m = (delegate*<void>*)_encode_pointer(table.ToPointer());
			Module1.__onexitend_m = Module1.__onexitbegin_m;
			Module1.__exit_list_size = 32u;
			// The result is 1 only when the lock was obtained; otherwise 0 is returned and the
			// table fields are left untouched.
			result = 1;
		}

		return result;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain() {
		// Unlike _initatexit_m, this returns 1 even when AcquireLock fails and no table is set up.
		if(Module1.AcquireLock()) {
			System.IntPtr table = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
			Module1.__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(table.ToPointer());
			Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
			Module1.__exit_list_size_app_domain = 32u;
		}

		return 1;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static System.ModuleHandle GetModuleHandle() {
		// The module comes from the ThisModule type, so the tokens resolved below are looked up in
		// the module that declares it.
		return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken) {
		System.ModuleHandle module = Module1.GetModuleHandle();
		// The argument carries a metadata method token, not an address. It is cast to int,
		// resolved in this module, and the method's native entry address is returned.
		System.RuntimeMethodHandle method = module.ResolveMethodHandle((int)methodToken);
		System.IntPtr pointer = method.GetFunctionPointer();
		return (delegate*<void*>)pointer.ToPointer();
	}

	/// <summary>
	/// This is the placement form: size is ignored, no memory is allocated, and the given address
	/// is returned unchanged.
	/// </summary>
	internal unsafe static void* @new(uint size, void* _Where) {
		return _Where;
	}

	/// <summary>
	/// The matching placement delete does nothing.
	/// </summary>
	internal unsafe static void delete(void* pointer, void* place) {
	}

	/// <summary>
	/// The first 4-byte word of the iterator base is zeroed and the same pointer returned.
	/// </summary>
	internal unsafe static std._Iterator_base* ResetIteratorBase(std._Iterator_base* iterator) {
		*(int*)iterator = 0;
		return iterator;
	}

	internal unsafe static sbyte* GetLogicErrorMessage(std.logic_error* error) {
		// Both message readers take the native string at byte offset 12 inside the exception
		// object and return its C string through GetCString.
		return GetCString((std.NativeString*)((byte*)error + 12));
	}

	internal unsafe static sbyte* GetRuntimeErrorMessage(std.runtime_error* error) {
		return GetCString((std.NativeString*)((byte*)error + 12));
	}

	/// <summary>
	/// Each float routine here widens its input to double, calls System.Math, and casts the result
	/// back to float. The abs variants use Math.Abs's float overload directly.
	/// </summary>
	internal static float fabsf(float _X) {
		return System.Math.Abs(_X);
	}

	internal static float acosf(float _X) {
		return (float)System.Math.Acos(_X);
	}

	internal static float cosf(float _X) {
		return (float)System.Math.Cos(_X);
	}

	internal static float sinf(float _X) {
		return (float)System.Math.Sin(_X);
	}

	internal static float sqrtf(float _X) {
		return (float)System.Math.Sqrt(_X);
	}

	internal static float tanf(float _X) {
		return (float)System.Math.Tan(_X);
	}

	internal static float abs(float _X) {
		return System.Math.Abs(_X);
	}

	internal static float acos(float _X) {
		return (float)System.Math.Acos(_X);
	}

	internal static float cos(float _X) {
		return (float)System.Math.Cos(_X);
	}

	internal static float fabs(float _X) {
		return System.Math.Abs(_X);
	}

	internal static float sin(float _X) {
		return (float)System.Math.Sin(_X);
	}

	internal static float sqrt(float _X) {
		return (float)System.Math.Sqrt(_X);
	}

	internal static float tan(float _X) {
		return (float)System.Math.Tan(_X);
	}

	/// <summary>
	/// The pointer is returned unchanged and no field is written, so the vector keeps whatever
	/// bytes it already held.
	/// </summary>
	internal unsafe static vector2* InitVector2(vector2* vector) {
		return vector;
	}

	internal unsafe static vector3* InitVector3(vector3* vector) {
		return vector;
	}

	/// <summary>
	/// The source vertex index is written at byte offset 16 of the dijkstra object; nothing else is
	/// reset.
	/// </summary>
	internal unsafe static void SetDijkstraSource(dijkstra* graph, int src) {
		*(int*)((byte*)graph + 16) = src;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool HasSize(LeastSquaresSparseSolver* solver, int rowNum, int colNum) {
		if(*(int*)((byte*)solver + SolverRows) == rowNum && *(int*)solver == colNum) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Dimensions are set and both ready flags cleared, so the next Factorize rebuilds the normal
	/// matrix and the factor. Triplet storage is then allocated, followed by a float solution
	/// buffer with one entry per column.
	/// </summary>
	internal unsafe static void InitializeSolver(LeastSquaresSparseSolver* solver, int rowNum, int colNum) {
		*(int*)((byte*)solver + SolverRows) = rowNum;
		*(int*)solver = colNum;
		*((byte*)solver + SolverFactorReady) = 0;
		*((byte*)solver + SolverNormalReady) = 0;
		AllocateTriplets(solver);
		uint columns = (uint)*(int*)solver;
		// The size is columns×4 when that fits in uint, else uint.MaxValue, so the request cannot
		// wrap to a small size. For example, 1000 columns gives 4000 bytes, while 0x40000000
		// columns would wrap to 0 without the check.
		uint bytes = columns <= 1073741823u ? columns << 2 : uint.MaxValue;
		*(int*)((byte*)solver + SolverSolution) = (int)malloc(bytes);
	}

	internal unsafe static void ReinitializeSolver(LeastSquaresSparseSolver* solver, int rowNum, int colNum) {
		// Every buffer is freed first, then InitializeSolver's steps are repeated, which suits a
		// solver that already holds allocations.
		Module1.ReleaseSolver(solver);
		*(int*)((byte*)solver + SolverRows) = rowNum;
		*(int*)solver = colNum;
		*((byte*)solver + SolverFactorReady) = 0;
		*((byte*)solver + SolverNormalReady) = 0;
		AllocateTriplets(solver);
		uint columns = (uint)*(int*)solver;
		uint bytes = columns <= 1073741823u ? columns << 2 : uint.MaxValue;
		*(int*)((byte*)solver + SolverSolution) = (int)malloc(bytes);
	}

	/// <summary>
	/// The caller's array pointer itself, not a copy, becomes the right-hand side. Only the
	/// factor-ready flag is cleared, so the normal matrix is kept.
	/// </summary>
	internal unsafe static void SetCoefficients(LeastSquaresSparseSolver* solver, float* m) {
		*(int*)((byte*)solver + SolverRightHandSide) = (int)m;
		*((byte*)solver + SolverFactorReady) = 0;
	}

	/// <summary>
	/// The normal matrix is built from the triplets only when it isn't ready, then factorized only
	/// when the factor isn't ready. BuildNormalMatrix sets its own flag, so a second call skips
	/// that step.
	/// </summary>
	internal unsafe static void Factorize(LeastSquaresSparseSolver* solver) {
		if(*((byte*)solver + SolverNormalReady) == 0) {
			Module1.BuildNormalMatrix(solver);
		}

		if(*((byte*)solver + SolverFactorReady) == 0) {
			FactorizeNormalMatrix(solver);
		}
	}

	/// <summary>
	/// This runs the same lazy preparation as Factorize, then SolveWithRefinement with the given
	/// tolerance and iteration cap.
	/// </summary>
	internal unsafe static void SolveIterative(LeastSquaresSparseSolver* solver, float epsilon, int max_iter) {
		if(*((byte*)solver + SolverNormalReady) == 0) {
			Module1.BuildNormalMatrix(solver);
		}

		if(*((byte*)solver + SolverFactorReady) == 0) {
			FactorizeNormalMatrix(solver);
		}

		SolveWithRefinement(solver, epsilon, max_iter);
	}

	/// <summary>
	/// Each buffer is released with the routine matching its kind (free, cs_spfree or
	/// taucs_ccs_free) and its field zeroed. A second call therefore finds zeros and does nothing.
	/// </summary>
	internal unsafe static void ReleaseSolver(LeastSquaresSparseSolver* solver) {
		byte* fields = (byte*)solver;

		uint buffer = (uint)*(int*)(fields + SolverAtb);
		if(buffer != 0u) {
			free(buffer);
			*(int*)(fields + SolverAtb) = 0;
		}

		uint solution = (uint)*(int*)(fields + SolverSolution);
		if(solution != 0u) {
			free(solution);
			*(int*)(fields + SolverSolution) = 0;
		}

		uint compressed = (uint)*(int*)(fields + SolverMatrix);
		if(compressed != 0u) {
			cs_spfree(compressed);
			*(int*)(fields + SolverMatrix) = 0;
		}

		uint triplets = (uint)*(int*)(fields + SolverTriplets);
		if(triplets != 0u) {
			cs_spfree(triplets);
			*(int*)(fields + SolverTriplets) = 0;
		}

		uint matrix = (uint)*(int*)(fields + SolverTaucsMatrix);
		if(matrix != 0u) {
			taucs_ccs_free(matrix);
			*(int*)(fields + SolverTaucsMatrix) = 0;
		}

		// The factorization field is passed by address to taucs_linsolve with every other argument
		// 0, then zeroed.
		LeastSquaresSparseSolver* factorization = (LeastSquaresSparseSolver*)(fields + SolverFactor);
		if(*(int*)factorization != 0) {
			taucs_linsolve(0, (void**)factorization, 0, 0, 0, 0, 0);
			*(int*)factorization = 0;
		}
	}

	/// <summary>
	/// This overwrites the solution pointer without freeing the old one, so call it only when
	/// SolverSolution is empty. It uses the same size check as InitializeSolver.
	/// </summary>
	internal unsafe static void AllocateSolution(LeastSquaresSparseSolver* solver) {
		uint columns = (uint)*(int*)solver;
		uint bytes = columns <= 1073741823u ? columns << 2 : uint.MaxValue;
		*(int*)((byte*)solver + SolverSolution) = (int)malloc(bytes);
	}

	/// <summary>
	/// The triplets are compressed to column form, freed, and their field zeroed. The normal matrix
	/// is then formed as the transpose (with values) times the compressed matrix, the temporary
	/// transpose is freed, and the ready flag is set.
	/// </summary>
	internal unsafe static void BuildNormalMatrix(LeastSquaresSparseSolver* solver) {
		byte* fields = (byte*)solver;
		*(int*)(fields + SolverMatrix) = (int)cs_compress(*(int*)(fields + SolverTriplets));
		cs_spfree(*(int*)(fields + SolverTriplets));
		*(int*)(fields + SolverTriplets) = 0;
		cs_sparse* transposed = (cs_sparse*)cs_transpose(*(int*)(fields + SolverMatrix), 1);
		*(int*)(fields + SolverNormalMatrix) = (int)cs_multiply(transposed, *(int*)(fields + SolverMatrix));
		cs_spfree(transposed);
		*(fields + SolverNormalReady) = 1;
	}

	/// <summary>
	/// The column starts, row indices and values are read at CsP, CsI and CsX. MultiplyColumnsBody
	/// is then forked with the six arguments that follow it, and the count 6 must match that list.
	/// </summary>
	internal unsafe static void MultiplyParallel(LeastSquaresSparseSolver* solver, cs_sparse* A, float* x, float* b) {
		int* columnStarts = (int*)*(int*)((byte*)A + CsP);
		int* rowIndices = (int*)*(int*)((byte*)A + CsI);
		float* values = (float*)*(int*)((byte*)A + CsX);
		__vcomp_fork(1, 6, (void*)MultiplyColumnsBody, values, rowIndices, columnStarts, A, x, b);
	}

	internal unsafe static void ScaleAddParallel(LeastSquaresSparseSolver* solver, float* vec1, float alpha, float* vec2, float beta, int size) {
		// ScaleAddVectorsBody is forked with the five arguments listed after it; the element-wise
		// arithmetic lives in that body.
		__vcomp_fork(1, 5, (void*)ScaleAddVectorsBody, vec1, alpha, vec2, beta, size);
	}

	internal unsafe static void SubtractParallel(LeastSquaresSparseSolver* solver, float* vector1, float* vector2, float* vector3, int size) {
		// SubtractVectorsBody is forked the same way, with four arguments.
		__vcomp_fork(1, 4, (void*)SubtractVectorsBody, vector1, vector2, vector3, size);
	}

	/// <summary>
	/// The sum runs sequentially: each product is computed in double, added, and rounded to float
	/// at every step. A size of 0 returns 0.
	/// </summary>
	internal unsafe static float DotProduct(LeastSquaresSparseSolver* solver, float* vec1, float* vec2, int size) {
		float sum = 0f;

		for(int index = 0; index < size; index++) {
			sum = (float)((double)vec1[index] * (double)vec2[index] + sum);
		}

		return sum;
	}

	/// <summary>
	/// This copies the inclusive range fromIdx..toIdx and NUL-terminates after it. For example, 2
	/// to 4 copies 3 characters into dst[0..2] and writes 0 at dst[3]; toIdx one less than fromIdx
	/// yields an empty string.
	/// </summary>
	internal unsafe static void getPartStr(sbyte* src, sbyte* dst, int fromIdx, int toIdx) {
		int length = toIdx - fromIdx;
		int index = 0;

		if(0 <= length) {
			sbyte* source = src + fromIdx;

			do {
				dst[index] = source[index];
				index = index + 1;
			} while(index <= length);
		}

		// The terminator goes one past the last copied character, so dst needs length+2 bytes.
		dst[length + 1] = 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool strcomp(sbyte* src, sbyte* dst) {
		sbyte* end = src;

		while(*end != 0) {
			end = end + 1;
		}

		int length = (int)(end - src);

		for(int index = 0; index <= length; index++) {
			if(src[index] != dst[index]) {
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// A is moved to the origin and everything rotated so that AB lies on the positive x axis. CD
	/// crosses when its endpoints have opposite y signs and its axis crossing x lies within
	/// 0..|AB|. ratio then receives that x divided by |AB|, the fraction along AB.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool lineSegmentIntersection(float Ax, float Ay, float Bx, float By, float Cx, float Cy, float Dx, float Dy, float* ratio) {
		bool result;

		// A zero-length segment never intersects.
		if(Ax == Bx && Ay == By || Cx == Dx && Cy == Dy) {
			result = false;
		}
		else if(Ax == Cx && Ay == Cy || (Bx == Cx && By == Cy || (Ax == Dx && Ay == Dy || Bx == Dx && By == Dy))) {
			result = false;
		}
		else {
			float deltaX = (float)((double)Bx - (double)Ax);
			// By and Cx are reused: By becomes AB's y extent and Cx becomes C's x offset from A.
			By = (float)((double)By - (double)Ay);
			Cx = (float)((double)Cx - (double)Ax);
			float offsetCy = (float)((double)Cy - (double)Ay);
			float offsetDx = (float)((double)Dx - (double)Ax);
			float offsetDy = (float)((double)Dy - (double)Ay);
			float length = (float)System.Math.Sqrt((double)(float)((double)By * (double)By + (double)deltaX * (double)deltaX));
			// Each point (x, y) is rotated to (cos·x + sin·y, cos·y − sin·x), which places B at
			// (length, 0).
			float cosine = (float)((double)deltaX / (double)length);
			float sine = (float)((double)By / (double)length);
			float rotatedCx = (float)((double)cosine * (double)Cx + (double)sine * (double)offsetCy);
			offsetCy = (float)((double)cosine * (double)offsetCy - (double)sine * (double)Cx);
			float rotatedDx = (float)((double)cosine * (double)offsetDx + (double)sine * (double)offsetDy);
			float rotatedDy = (float)((double)cosine * (double)offsetDy - (double)sine * (double)offsetDx);

			// Rotated y values on the same side mean no crossing, with 0 counted on the
			// non-negative side. C at y=2 and D at y=−1 continue to the next step.
			if(offsetCy < 0 && rotatedDy < 0 || offsetCy >= 0 && rotatedDy >= 0) {
				result = false;
			}
			else {
				// This interpolates where CD meets y=0: x = D'x + (C'x − D'x)·D'y/(D'y − C'y). For
				// example, C'=(3,2) and D'=(1,−2) give 1 + 2·(−2)/(−4) = 2.
				float position = (float)(((double)rotatedCx - (double)rotatedDx) * (double)rotatedDy / ((double)rotatedDy - (double)offsetCy) + (double)rotatedDx);
				result = false;

				// Both ends are inclusive. With length 4, the example above yields ratio 0.5.
				if(!(position < 0) && !((double)position > (double)length)) {
					*ratio = (float)((double)position / (double)length);
					result = true;
				}
			}
		}

		return result;
	}

	internal unsafe static void ResizeViewport(SysManager* manager, int width, int height) {
		// A zero height is raised to 1, so the stored height is never zero.
		if(height == 0) {
			height = 1;
		}

		glViewport(0, 0, width, height);
		glMatrixMode(5889);
		glLoadIdentity();
		// The projection maps x from 0 to width and y from height at the bottom to 0 at the top,
		// so one unit is one pixel and y grows downward. The modelview is then reset, and the size
		// is stored as floats in the manager.
		gluOrtho2D(0, (double)width, (double)height, 0);
		glMatrixMode(5888);
		glLoadIdentity();
		*(float*)((byte*)manager + ManagerViewWidth) = width;
		*(float*)((byte*)manager + ManagerViewHeight) = height;
	}

	/// <summary>
	/// Spaces are inserted in place before an uppercase letter that sits between two lowercase
	/// ones, and after each '/'. For example, "KingsCross" becomes "Kings Cross". The string grows
	/// one byte per insertion, so its buffer needs spare room. The length is re-measured on every
	/// pass.
	/// </summary>
	internal unsafe static void SplitCamelCase(SysManager* manager, sbyte* str) {
		int position = 1;

		while(true) {
			sbyte* end = str;

			while(*end != 0) {
				end = end + 1;
			}

			uint length = (uint)(int)(end - str);

			if((uint)position >= length) {
				break;
			}

			// At the last character, str[position + 1] is the NUL, which islower rejects.
			if(islower(str[position - 1]) != 0 && isupper(str[position]) != 0 && islower(str[position + 1]) != 0 || str[position - 1] == 47) {
				sbyte* tail = str;

				while(*tail != 0) {
					tail = tail + 1;
				}

				// index starts one past the NUL, so the terminator moves too. Characters shift
				// right one place down to position.
				int index = (int)(tail - str + 1);

				while(index > position) {
					str[index] = str[index - 1];
					index = index - 1;
				}

				str[position] = 32;
				// The extra increment skips the inserted space so it isn't tested again.
				position = position + 1;
			}

			position = position + 1;
		}
	}

	/// <summary>
	/// A node is copied member by member: raw bytes and scalars first, then the coordinate pairs at
	/// NodeOriginal, NodeShown, NodeTarget and NodeLabel.
	/// </summary>
	internal unsafe static Node* CopyNode(Node* destination, Node* source) {
		byte* target = (byte*)destination;
		byte* origin = (byte*)source;

		for(int index = 0; index < 255; index++) {
			target[index] = origin[index];
		}

		target[255] = origin[255];
		target[256] = origin[256];
		target[257] = origin[257];
		target[258] = origin[258];
		target[259] = origin[259];
		*(float*)(target + 260) = *(float*)(origin + 260);
		*(int*)(target + 264) = *(int*)(origin + 264);
		*(float*)(target + NodeOriginal) = *(float*)(origin + NodeOriginal);
		*(float*)(target + NodeOriginal + 4) = *(float*)(origin + NodeOriginal + 4);
		*(float*)(target + NodeShown) = *(float*)(origin + NodeShown);
		*(float*)(target + NodeShown + 4) = *(float*)(origin + NodeShown + 4);
		*(float*)(target + NodeTarget) = *(float*)(origin + NodeTarget);
		*(float*)(target + NodeTarget + 4) = *(float*)(origin + NodeTarget + 4);
		*(float*)(target + NodeLabel) = *(float*)(origin + NodeLabel);
		*(float*)(target + NodeLabel + 4) = *(float*)(origin + NodeLabel + 4);
		// The containers are copied through their assign routines, so the int vectors get their
		// own element storage instead of sharing the source buffer.
		Module1.AssignIntVector((std.IntVector*)(target + NodeLinks), (std.IntVector*)(origin + NodeLinks));
		Module1.AssignIntVector((std.IntVector*)(target + NodeNeighbours), (std.IntVector*)(origin + NodeNeighbours));
		Module1.AssignVector((std.NodeVectorA*)(target + NodeVectorA), (std.NodeVectorA*)(origin + NodeVectorA));
		Module1.AssignVector((std.NodeVectorB*)(target + NodeVectorB), (std.NodeVectorB*)(origin + NodeVectorB));
		return destination;
	}

	/// <summary>
	/// fineLevel vertices are emitted evenly on a circle of the given radius around the current
	/// origin. For example, fineLevel 4 gives angles 0, π/2, π and 3π/2. The polygon mode is set
	/// before glBegin because it cannot change inside a Begin/End pair. A fineLevel of 0 or less
	/// emits an empty pair.
	/// </summary>
	internal unsafe static void DrawFilledCircle(SysManager* manager, int fineLevel, float radius) {
		glPolygonMode(1032, 6914);
		glBegin(9);
		int step = 0;

		if(0 < fineLevel) {
			float sine;
			float steps = fineLevel;

			do {
				// The angle is step/steps·2π, so the last vertex stops one step short of a full
				// turn and the polygon closes back to the first.
				float angle = (float)((double)(float)step / (double)steps * 2d * 3.141592502593994);
				sine = (float)System.Math.Sin((double)angle);
				glVertex2f((float)((double)(float)System.Math.Cos((double)angle) * (double)radius), (float)((double)sine * (double)radius));
				step = step + 1;
			} while(step < fineLevel);
		}

		glEnd();
	}

	/// <summary>
	/// The vertices are the same as in DrawFilledCircle; only the polygon mode argument differs.
	/// </summary>
	internal unsafe static void DrawCircleOutline(SysManager* manager, int fineLevel, float radius) {
		glPolygonMode(1032, 6913);
		glBegin(9);
		int step = 0;

		if(0 < fineLevel) {
			float sine;
			float steps = fineLevel;

			do {
				float angle = (float)((double)(float)step / (double)steps * 2d * 3.141592502593994);
				sine = (float)System.Math.Sin((double)angle);
				glVertex2f((float)((double)(float)System.Math.Cos((double)angle) * (double)radius), (float)((double)sine * (double)radius));
				step = step + 1;
			} while(step < fineLevel);
		}

		glEnd();
	}

	/// <summary>
	/// The copy runs in this order: three floats, the byte ranges from EdgeFromName to EdgeToName
	/// and from EdgeToName to byte 522, three ints, the two containers by assignment, and the int
	/// at byte 572.
	/// </summary>
	internal unsafe static Edge* CopyEdge(Edge* destination, Edge* source) {
		byte* target = (byte*)destination;
		byte* origin = (byte*)source;
		*(float*)target = *(float*)origin;
		*(float*)(target + 4) = *(float*)(origin + 4);
		*(float*)(target + 8) = *(float*)(origin + 8);

		for(int index = EdgeFromName; index < EdgeToName; index++) {
			target[index] = origin[index];
		}

		for(int index = EdgeToName; index < 522; index++) {
			target[index] = origin[index];
		}

		*(int*)(target + EdgeFrom) = *(int*)(origin + EdgeFrom);
		*(int*)(target + EdgeTo) = *(int*)(origin + EdgeTo);
		*(int*)(target + EdgeIndex) = *(int*)(origin + EdgeIndex);
		Module1.AssignIntVector((std.IntVector*)(target + EdgeVectorA), (std.IntVector*)(origin + EdgeVectorA));
		Module1.AssignVector((std.EdgeVectorB*)(target + EdgeVectorB), (std.EdgeVectorB*)(origin + EdgeVectorB));
		*(int*)(target + 572) = *(int*)(origin + 572);
		return destination;
	}

	/// <summary>
	/// After clearing and resetting the modelview, a push/pop pair applies the pan translation and
	/// a uniform zoom. Everything drawn here, the boundary included, is therefore in map
	/// coordinates.
	/// </summary>
	internal unsafe static void DrawScene(SysManager* manager) {
		byte* fields = (byte*)manager;
		glClear(16640);
		glLoadIdentity();
		glPushMatrix();
		glTranslatef(*(float*)(fields + ManagerPanX), *(float*)(fields + ManagerPanY), 0);
		glScaled(*(float*)(fields + ManagerZoom), *(float*)(fields + ManagerZoom), *(float*)(fields + ManagerZoom));
		Module1.DrawLinksAndStations(manager, (std.StationVector*)(fields + ManagerStations), (std.LinkVector*)(fields + ManagerLinks));
		glLineWidth(1f);
		glColor3f(0.3f, 0.3f, 0.3f);

		// When ManagerDrawBoundary is set, a grey rectangle from the origin to the boundary width
		// and height is drawn. The path returns to (0,0) to close it.
		if(*(fields + ManagerDrawBoundary) != 0) {
			glBegin(3);
			glVertex2f(0f, 0f);
			glVertex2f(*(float*)(fields + ManagerBoundaryWidth), 0f);
			glVertex2f(*(float*)(fields + ManagerBoundaryWidth), *(float*)(fields + ManagerBoundaryHeight));
			glVertex2f(0f, *(float*)(fields + ManagerBoundaryHeight));
			glVertex2f(0f, 0f);
			glEnd();
		}

		glPopMatrix();
	}

	/// <summary>
	/// An empty vector has all three pointers (first, last, end) null.
	/// </summary>
	internal unsafe static std.IntVector* InitIntVector(std.IntVector* vector) {
		*(int*)((byte*)vector + VectorFirst) = 0;
		*(int*)((byte*)vector + VectorLast) = 0;
		*(int*)((byte*)vector + VectorEnd) = 0;
		return vector;
	}

	/// <summary>
	/// The element storage is freed when present and the vector left empty, so tidying it again is
	/// harmless.
	/// </summary>
	internal unsafe static void TidyIntVector(std.IntVector* vector) {
		uint first = (uint)*(int*)((byte*)vector + VectorFirst);

		if(first != 0u) {
			Module1.delete(first);
		}

		*(int*)((byte*)vector + VectorFirst) = 0;
		*(int*)((byte*)vector + VectorLast) = 0;
		*(int*)((byte*)vector + VectorEnd) = 0;
	}

	/// <summary>
	/// _Right's elements are copied into vector, choosing a path by size. Size is (last − first) /
	/// 4 bytes per int, and a null first means 0.
	/// </summary>
	internal unsafe static std.IntVector* AssignIntVector(std.IntVector* vector, std.IntVector* _Right) {
		if(vector != _Right) {
			uint sourceFirst = (uint)*(int*)((byte*)_Right + VectorFirst);
			int sourceLast = 0;
			int count = 0;

			if(sourceFirst != 0u) {
				sourceLast = *(int*)((byte*)_Right + VectorLast);
				count = sourceLast - (int)sourceFirst >> 2;
			}

			// An empty source clears the target through ClearIntVector.
			if(count == 0) {
				ClearIntVector(vector);
			}
			else {
				uint targetFirst = (uint)*(int*)((byte*)vector + VectorFirst);
				int targetSize = targetFirst == 0u ? 0 : *(int*)((byte*)vector + VectorLast) - (int)targetFirst >> 2;

				// The target already holds enough elements: its front is overwritten and last
				// moved so its size equals count. For example, size 5 with a source of 3 ends at
				// size 3.
				if((uint)count <= (uint)targetSize) {
					CopyInts(sourceFirst, sourceLast, targetFirst);
					uint first = (uint)*(int*)((byte*)_Right + VectorFirst);
					int newSize = first == 0u ? 0 : *(int*)((byte*)_Right + VectorLast) - (int)first >> 2;
					*(int*)((byte*)vector + VectorLast) = newSize * 4 + *(int*)((byte*)vector + VectorFirst);
				}
				else {
					int capacity = targetFirst == 0u ? 0 : *(int*)((byte*)vector + VectorEnd) - (int)targetFirst >> 2;

					// The source fits the capacity but exceeds the current size: existing elements
					// are overwritten, then the rest are copied into the unused space past last.
					// For example, size 2, capacity 8 and a source of 5 copy 2 and then append 3.
					if((uint)count <= (uint)capacity) {
						int* middle = (int*)(IntVectorSize(vector) * 4u + sourceFirst);
						CopyInts(sourceFirst, middle, targetFirst);
						*(int*)((byte*)vector + VectorLast) = (int)CopyIntsToUnused(vector, middle, *(int*)((byte*)_Right + VectorLast), *(int*)((byte*)vector + VectorLast));
					}
					else {
						// The source exceeds the capacity: the old buffer is deleted and a new one
						// sized to the source is allocated. last is set only when
						// AllocateIntVector returns true.
						if(targetFirst != 0u) {
							Module1.delete(targetFirst);
						}

						if(AllocateIntVector(vector, IntVectorSize(_Right))) {
							*(int*)((byte*)vector + VectorLast) = (int)CopyIntsToUnused(vector, *(int*)((byte*)_Right + VectorFirst), *(int*)((byte*)_Right + VectorLast), *(int*)((byte*)vector + VectorFirst));
						}
					}
				}
			}
		}

		return vector;
	}

	/// <summary>
	/// This forwards to the three-argument ResizeIntVector, passing 0 as its last argument.
	/// </summary>
	internal unsafe static void ResizeIntVector(std.IntVector* vector, uint _Newsize) {
		Module1.ResizeIntVector(vector, _Newsize, 0);
	}
}
