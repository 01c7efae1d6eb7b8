using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

#pragma warning disable 1591

internal unsafe partial class Module1
{
	/// <summary>
	/// Byte offsets in SysManager. The pan offset and zoom place the map on screen as pan + zoom·p;
	/// the screen boundary is the area maps are fitted into.
	/// </summary>
	private const int ManagerLayoutMode = 0, ManagerFontSize = 4, ManagerZoom = 12, ManagerViewWidth = 16, ManagerViewHeight = 20;
	private const int ManagerPanX = 24, ManagerPanY = 28, ManagerBoundaryWidth = 32, ManagerBoundaryHeight = 36;
	private const int ManagerStations = 40, ManagerDragAnchor = 56, ManagerLinks = 72, ManagerSolver = 88;
	private const int ManagerDrawBoundary = 150, ManagerLabelOrder = 151;
	internal const int LayoutAngular = 0, LayoutSmooth = 1, LayoutAngularWithLabels = 2;

	/// <summary>
	/// Byte offsets in Node: the name (split for display once the map is loaded), the position as
	/// read (map units), as shown and as solved by the layout (boundary pixels), the label's
	/// baseline offset from the station (screen pixels), and the indices of its links and of the
	/// stations they lead to.
	/// </summary>
	private const int NodeSize = 364, NodeName = 0, NodeOriginal = 268, NodeShown = 276, NodeTarget = 284, NodeLabel = 292;
	private const int NodeLinks = 300, NodeNeighbours = 316, NodeVectorA = 332, NodeVectorB = 348;

	/// <summary>
	/// Byte offsets in Edge: colour (r, g, b), the two station names as read, the two station
	/// indices and the link's own index.
	/// </summary>
	private const int EdgeSize = 576, EdgeColor = 0, EdgeFromName = 12, EdgeToName = 267, EdgeFrom = 524, EdgeTo = 528, EdgeIndex = 532;
	private const int EdgeVectorA = 536, EdgeVectorB = 552;

	private const int MaxLine = 1024, MaxName = 127;
	private const float StationRadius = 5f, LabelGap = 3f, StayWeight = 0.1f, FitShare = 0.8f;

	/// <summary>
	/// Eight label places around a station, tried in this order: E, NE, N, NW, W, SW, S, SE. Each
	/// gives the label box's top-left as (x·gap + w·width, y·gap + h·height).
	/// </summary>
	private static readonly float[] LabelPlaces = {
		1f, 0f, 0f, -0.5f,   0.7071f, 0f, -0.7071f, -1f,   0f, -0.5f, -1f, -1f,   -0.7071f, -1f, -0.7071f, -1f,
		-1f, -1f, 0f, -0.5f,   -0.7071f, -1f, 0.7071f, 0f,   0f, -0.5f, 1f, 0f,   0.7071f, 0f, 0.7071f, 0f };

	/// <summary>
	/// A label box's corners in turn as (x, y) indices into (left, top, right, bottom).
	/// </summary>
	private static readonly int[] Corners = { 0, 1, 2, 1, 2, 3, 0, 3 };

	internal static SysManager* CreateManager(int width, int height)
	{
		byte* fields = (byte*)@new((uint)sizeof(SysManager));
		for (int i = 0; i < sizeof(SysManager); i++) fields[i] = 0;
		*(float*)(fields + ManagerZoom) = 1f;
		*(float*)(fields + ManagerFontSize) = 12f;
		*(float*)(fields + ManagerBoundaryWidth) = width;
		*(float*)(fields + ManagerBoundaryHeight) = height;
		return (SysManager*)fields;
	}

	private static int ElementCount(void* vector, int size)
	{
		int first = *(int*)((byte*)vector + 4);
		return first == 0 ? 0 : (*(int*)((byte*)vector + 8) - first) / size;
	}

	internal static int StationCount(SysManager* manager) { return ElementCount((byte*)manager + ManagerStations, NodeSize); }
	internal static int LinkCount(SysManager* manager) { return ElementCount((byte*)manager + ManagerLinks, EdgeSize); }
	internal static Node* GetStation(SysManager* manager, int i) { return (Node*)(*(int*)((byte*)manager + ManagerStations + 4) + i * NodeSize); }
	internal static Edge* GetLink(SysManager* manager, int i) { return (Edge*)(*(int*)((byte*)manager + ManagerLinks + 4) + i * EdgeSize); }
	private static float* Position(SysManager* manager, int i, int offset) { return (float*)((byte*)GetStation(manager, i) + offset); }

	private static void PushInt(std.IntVector* vector, int value)
	{
		uint count = IntVectorSize(vector);
		ResizeIntVector(vector, count + 1);
		((int*)*(int*)((byte*)vector + 4))[count] = value;
	}

	/// <summary>
	/// Destroys every station and link and leaves both vectors empty.
	/// </summary>
	internal static void ClearMap(SysManager* manager)
	{
		for (int i = 0; i < StationCount(manager); i++)
		{
			byte* node = (byte*)GetStation(manager, i);
			foreach (int vector in new[] { NodeLinks, NodeNeighbours, NodeVectorA, NodeVectorB }) TidyIntVector((std.IntVector*)(node + vector));
		}
		for (int i = 0; i < LinkCount(manager); i++)
		{
			byte* edge = (byte*)GetLink(manager, i);
			TidyIntVector((std.IntVector*)(edge + EdgeVectorA));
			TidyIntVector((std.IntVector*)(edge + EdgeVectorB));
		}
		FreeElements((byte*)manager + ManagerStations);
		FreeElements((byte*)manager + ManagerLinks);
	}

	/// <summary>
	/// Copies field number index (0 first) of a comma-separated line into dst; false when the
	/// line has fewer fields.
	/// </summary>
	private static bool ReadField(sbyte* line, int index, sbyte* dst)
	{
		for (int i = 0, from = 0, field = 0; ; i++)
		{
			if (line[i] != ',' && line[i] != 0) continue;
			if (field == index) { getPartStr(line, dst, from, i - 1); return true; }
			if (line[i] == 0) return false;
			field++;
			from = i + 1;
		}
	}

	private static bool ReadNumber(sbyte* line, int index, sbyte* field, float* value)
	{
		// NaN and infinities parse but are no numbers: one of them would spoil the fit of every station.
		return ReadField(line, index, field) && float.TryParse(new string(field), NumberStyles.Float, CultureInfo.InvariantCulture, out *value) && !float.IsNaN(*value) && !float.IsInfinity(*value);
	}

	private static int FindStation(SysManager* manager, sbyte* name)
	{
		for (int i = 0; i < StationCount(manager); i++)
		{
			if (strcomp(name, (sbyte*)GetStation(manager, i) + NodeName)) return i;
		}
		return -1;
	}

	/// <summary>
	/// Copies a station name field into dst; false when it is empty or longer than MaxName, so
	/// that its split form still fits the name's 255 bytes.
	/// </summary>
	private static bool CopyName(sbyte* field, sbyte* dst)
	{
		int length = strlen((byte*)field);
		if (length == 0 || length > MaxName) return false;
		getPartStr(field, dst, 0, length - 1);
		return true;
	}

	/// <summary>
	/// Reads "S,Name,x,y" into a new station; false when the line does not parse.
	/// </summary>
	private static bool ReadStation(SysManager* manager, sbyte* line, sbyte* field, byte* node)
	{
		for (int i = 0; i < NodeSize; i++) node[i] = 0;
		if (ReadField(line, 4, field) || !ReadField(line, 1, field) || !CopyName(field, (sbyte*)node + NodeName)) return false;
		if (!ReadNumber(line, 2, field, (float*)(node + NodeOriginal)) || !ReadNumber(line, 3, field, (float*)(node + NodeOriginal) + 1)) return false;
		CopyNode((Node*)AppendElement((byte*)manager + ManagerStations, NodeSize), (Node*)node);
		return true;
	}

	/// <summary>
	/// Reads "L,From,To,r,g,b" into a new link; false when the line does not parse or names a
	/// station that is not on the map.
	/// </summary>
	private static bool ReadLink(SysManager* manager, sbyte* line, sbyte* field, byte* edge)
	{
		for (int i = 0; i < EdgeSize; i++) edge[i] = 0;
		if (ReadField(line, 6, field) || !ReadField(line, 1, field) || !CopyName(field, (sbyte*)edge + EdgeFromName)) return false;
		if (!ReadField(line, 2, field) || !CopyName(field, (sbyte*)edge + EdgeToName)) return false;
		for (int c = 0; c < 3; c++)
		{
			if (!ReadNumber(line, 3 + c, field, (float*)(edge + EdgeColor) + c)) return false;
		}
		*(int*)(edge + EdgeFrom) = FindStation(manager, (sbyte*)edge + EdgeFromName);
		*(int*)(edge + EdgeTo) = FindStation(manager, (sbyte*)edge + EdgeToName);
		if (*(int*)(edge + EdgeFrom) < 0 || *(int*)(edge + EdgeTo) < 0) return false;
		*(int*)(edge + EdgeIndex) = LinkCount(manager);
		CopyEdge((Edge*)AppendElement((byte*)manager + ManagerLinks, EdgeSize), (Edge*)edge);
		return true;
	}

	private static int strlen(byte* text)
	{
		int length = 0;
		while (text[length] != 0) length++;
		return length;
	}

	/// <summary>
	/// Loads the map file named by path in place of the open map: stations first, then the links
	/// between them; lines that do not parse are skipped. The names are split for display and the
	/// stations fitted into the screen boundary. False, with the open map kept, when the file
	/// cannot be read.
	/// </summary>
	internal static bool LoadMap(SysManager* manager, std.NativeString* path)
	{
		string[] lines;
		try
		{
			lines = File.ReadAllLines(new string(GetCString(path)), Encoding.Default);
		}
		catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
		{
			return false;
		}
		ClearMap(manager);
		sbyte* line = stackalloc sbyte[MaxLine];
		sbyte* field = stackalloc sbyte[MaxLine];
		byte* element = stackalloc byte[EdgeSize];
		for (int pass = 0; pass < 2; pass++)
		{
			foreach (string text in lines)
			{
				byte[] bytes = Encoding.Default.GetBytes(text);
				if (bytes.Length >= MaxLine) continue;
				for (int i = 0; i < bytes.Length; i++) line[i] = (sbyte)bytes[i];
				line[bytes.Length] = 0;
				if (!ReadField(line, 0, field) || field[0] != (pass == 0 ? 'S' : 'L') || field[1] != 0) continue;
				if (pass == 0) ReadStation(manager, line, field, element);
				else ReadLink(manager, line, field, element);
			}
		}
		for (int k = 0; k < LinkCount(manager); k++)
		{
			byte* edge = (byte*)GetLink(manager, k);
			int from = *(int*)(edge + EdgeFrom), to = *(int*)(edge + EdgeTo);
			PushInt((std.IntVector*)((byte*)GetStation(manager, from) + NodeLinks), k);
			PushInt((std.IntVector*)((byte*)GetStation(manager, to) + NodeLinks), k);
			PushInt((std.IntVector*)((byte*)GetStation(manager, from) + NodeNeighbours), to);
			PushInt((std.IntVector*)((byte*)GetStation(manager, to) + NodeNeighbours), from);
		}
		float height = *(float*)((byte*)manager + ManagerFontSize) * 96f / 72f;
		for (int i = 0; i < StationCount(manager); i++)
		{
			SplitCamelCase(manager, (sbyte*)GetStation(manager, i) + NodeName);
			float* label = Position(manager, i, NodeLabel);
			label[0] = StationRadius * *(float*)((byte*)manager + ManagerZoom) + LabelGap;
			label[1] = height / 2f;
		}
		FitToBoundary(manager, NodeOriginal, NodeShown);
		CopyPositions(manager, NodeShown, NodeTarget);
		// A new map needs a new layout matrix, even when its size is the same.
		LeastSquaresSparseSolver* solver = (LeastSquaresSparseSolver*)((byte*)manager + ManagerSolver);
		ReleaseSolver(solver);
		*(int*)solver = 0;
		*(int*)((byte*)solver + 4) = 0;
		return true;
	}

	private static void CopyPositions(SysManager* manager, int from, int to)
	{
		for (int i = 0; i < StationCount(manager); i++)
		{
			Position(manager, i, to)[0] = Position(manager, i, from)[0];
			Position(manager, i, to)[1] = Position(manager, i, from)[1];
		}
	}

	/// <summary>
	/// Scales the positions at offset from uniformly, keeping their shape, so that they fill the
	/// screen boundary's middle FitShare and are centred in it, and writes them at offset to.
	/// </summary>
	internal static void FitToBoundary(SysManager* manager, int from, int to)
	{
		int count = StationCount(manager);
		if (count == 0) return;
		float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
		for (int i = 0; i < count; i++)
		{
			float* p = Position(manager, i, from);
			minX = Math.Min(minX, p[0]); maxX = Math.Max(maxX, p[0]);
			minY = Math.Min(minY, p[1]); maxY = Math.Max(maxY, p[1]);
		}
		float width = *(float*)((byte*)manager + ManagerBoundaryWidth), height = *(float*)((byte*)manager + ManagerBoundaryHeight);
		float scaleX = maxX > minX ? width * FitShare / (maxX - minX) : float.MaxValue;
		float scaleY = maxY > minY ? height * FitShare / (maxY - minY) : float.MaxValue;
		float scale = Math.Min(scaleX, scaleY);
		if (scale == float.MaxValue) scale = 1f;
		float offsetX = (width - (maxX - minX) * scale) / 2f - minX * scale;
		float offsetY = (height - (maxY - minY) * scale) / 2f - minY * scale;
		for (int i = 0; i < count; i++)
		{
			float* p = Position(manager, i, from), q = Position(manager, i, to);
			float x = p[0] * scale + offsetX, y = p[1] * scale + offsetY;
			q[0] = x;
			q[1] = y;
		}
	}

	/// <summary>
	/// Draws each link as a line in its colour between its stations, then each station as a
	/// white circle with a black outline, at their shown positions.
	/// </summary>
	internal static void DrawLinksAndStations(SysManager* manager, std.StationVector* stations, std.LinkVector* links)
	{
		glLineWidth(4f);
		glBegin(1);
		for (int k = 0; k < LinkCount(manager); k++)
		{
			byte* edge = (byte*)GetLink(manager, k);
			float* color = (float*)(edge + EdgeColor);
			glColor3f(color[0], color[1], color[2]);
			float* from = Position(manager, *(int*)(edge + EdgeFrom), NodeShown), to = Position(manager, *(int*)(edge + EdgeTo), NodeShown);
			glVertex2f(from[0], from[1]);
			glVertex2f(to[0], to[1]);
		}
		glEnd();
		glLineWidth(1.5f);
		for (int i = 0; i < StationCount(manager); i++)
		{
			float* p = Position(manager, i, NodeShown);
			glPushMatrix();
			glTranslatef(p[0], p[1], 0f);
			glColor3f(1f, 1f, 1f);
			DrawFilledCircle(manager, 24, StationRadius);
			glColor3f(0f, 0f, 0f);
			DrawCircleOutline(manager, 24, StationRadius);
			glPopMatrix();
		}
	}

	/// <summary>
	/// The screen position of station i's label and its name.
	/// </summary>
	internal static sbyte* GetLabel(SysManager* manager, int i, int* x, int* y)
	{
		byte* fields = (byte*)manager;
		float zoom = *(float*)(fields + ManagerZoom);
		float* p = Position(manager, i, NodeShown), label = Position(manager, i, NodeLabel);
		*x = (int)(*(float*)(fields + ManagerPanX) + zoom * p[0] + label[0]);
		*y = (int)(*(float*)(fields + ManagerPanY) + zoom * p[1] + label[1]);
		return (sbyte*)GetStation(manager, i) + NodeName;
	}

	/// <summary>
	/// Sets the zoom, moving the pan offset so that the map point at the view's centre stays there.
	/// </summary>
	internal static void SetZoom(SysManager* manager, float zoom)
	{
		byte* fields = (byte*)manager;
		float old = *(float*)(fields + ManagerZoom);
		if (old != 0f)
		{
			for (int axis = 0; axis < 2; axis++)
			{
				float centre = *(float*)(fields + ManagerViewWidth + 4 * axis) / 2f;
				float* pan = (float*)(fields + ManagerPanX + 4 * axis);
				*pan = centre - (centre - *pan) * zoom / old;
			}
		}
		*(float*)(fields + ManagerZoom) = zoom;
	}

	internal static void BeginDrag(SysManager* manager, int x, int y)
	{
		*(float*)((byte*)manager + ManagerDragAnchor) = x;
		*(float*)((byte*)manager + ManagerDragAnchor + 4) = y;
	}

	/// <summary>
	/// Moves the pan offset by the mouse's move since the last point.
	/// </summary>
	internal static void DragTo(SysManager* manager, int x, int y)
	{
		float* anchor = (float*)((byte*)manager + ManagerDragAnchor);
		*(float*)((byte*)manager + ManagerPanX) += x - anchor[0];
		*(float*)((byte*)manager + ManagerPanY) += y - anchor[1];
		BeginDrag(manager, x, y);
	}

	internal static void SetFontSize(SysManager* manager, float points) { *(float*)((byte*)manager + ManagerFontSize) = points; }
	internal static void SetLayoutMode(SysManager* manager, int mode) { *(int*)((byte*)manager + ManagerLayoutMode) = mode; }
	internal static int GetLayoutMode(SysManager* manager) { return *(int*)((byte*)manager + ManagerLayoutMode); }
	internal static void SetDrawBoundary(SysManager* manager, bool draw) { *((byte*)manager + ManagerDrawBoundary) = (byte)(draw ? 1 : 0); }
	internal static void SetLabelOrder(SysManager* manager, bool byLinks) { *((byte*)manager + ManagerLabelOrder) = (byte)(byLinks ? 1 : 0); }

	/// <summary>
	/// Swaps the screen boundary's width and height and fits the shown map into it again.
	/// </summary>
	internal static void RotateBoundary(SysManager* manager)
	{
		float* size = (float*)((byte*)manager + ManagerBoundaryWidth);
		float width = size[0];
		size[0] = size[1];
		size[1] = width;
		FitToBoundary(manager, NodeShown, NodeShown);
		CopyPositions(manager, NodeShown, NodeTarget);
	}

	/// <summary>
	/// Solves new station positions by least squares: one row per link asking that its vector
	/// be its target (turned to the nearest multiple of 45° in the angular modes, its own direction
	/// at the mean link length in Smooth), one lightly weighted row per station asking it to stay.
	/// x and y are solved with the same matrix, kept while the map's size does. The result is
	/// fitted into the screen boundary as the stations' targets. False with no map open.
	/// </summary>
	internal static bool UpdateLayout(SysManager* manager)
	{
		int n = StationCount(manager), links = LinkCount(manager), rows = links + n;
		if (n == 0) return false;
		LeastSquaresSparseSolver* solver = (LeastSquaresSparseSolver*)((byte*)manager + ManagerSolver);
		if (!HasSize(solver, rows, n))
		{
			ReinitializeSolver(solver, rows, n);
			for (int k = 0; k < links; k++)
			{
				AddSolverEntry(solver, k, *(int*)((byte*)GetLink(manager, k) + EdgeFrom), -1f);
				AddSolverEntry(solver, k, *(int*)((byte*)GetLink(manager, k) + EdgeTo), 1f);
			}
			for (int i = 0; i < n; i++) AddSolverEntry(solver, links + i, i, StayWeight);
		}

		float* vectors = stackalloc float[2 * Math.Max(links, 1)];
		float meanLength = 0f;
		for (int k = 0; k < links; k++)
		{
			float* from = Position(manager, *(int*)((byte*)GetLink(manager, k) + EdgeFrom), NodeShown);
			float* to = Position(manager, *(int*)((byte*)GetLink(manager, k) + EdgeTo), NodeShown);
			vectors[2 * k] = to[0] - from[0];
			vectors[2 * k + 1] = to[1] - from[1];
			meanLength += (float)Math.Sqrt(vectors[2 * k] * vectors[2 * k] + vectors[2 * k + 1] * vectors[2 * k + 1]) / links;
		}
		// Each link's vector becomes its target vector.
		for (int k = 0; k < links; k++)
		{
			double length = Math.Sqrt(vectors[2 * k] * vectors[2 * k] + vectors[2 * k + 1] * vectors[2 * k + 1]);
			double angle = Math.Atan2(vectors[2 * k + 1], vectors[2 * k]);
			if (GetLayoutMode(manager) == LayoutSmooth) length = length > 0d ? meanLength : 0d;
			else angle = Math.Round(angle / (Math.PI / 4d)) * (Math.PI / 4d);
			vectors[2 * k] = (float)(length * Math.Cos(angle));
			vectors[2 * k + 1] = (float)(length * Math.Sin(angle));
		}
		float* rhs = (float*)malloc((uint)rows * 4);
		for (int axis = 0; axis < 2; axis++)
		{
			for (int k = 0; k < links; k++) rhs[k] = vectors[2 * k + axis];
			for (int i = 0; i < n; i++) rhs[links + i] = StayWeight * Position(manager, i, NodeShown)[axis];
			SetCoefficients(solver, rhs);
			SolveIterative(solver, 0.0001f, 10);
			float* solution = (float*)*(int*)((byte*)solver + SolverSolution);
			for (int i = 0; i < n; i++) Position(manager, i, NodeTarget)[axis] = solution[i];
		}
		free((uint)rhs);
		*(int*)((byte*)solver + SolverRightHandSide) = 0;
		FitToBoundary(manager, NodeTarget, NodeTarget);
		return true;
	}

	/// <summary>
	/// Moves every shown station a quarter of the way to its target, or onto it when less than
	/// half a pixel is left. False once all have arrived.
	/// </summary>
	internal static bool StepLayout(SysManager* manager)
	{
		bool moving = false;
		for (int i = 0; i < StationCount(manager); i++)
		{
			float* shown = Position(manager, i, NodeShown), target = Position(manager, i, NodeTarget);
			float dx = target[0] - shown[0], dy = target[1] - shown[1];
			bool near = dx * dx + dy * dy < 0.25f;
			shown[0] = near ? target[0] : shown[0] + dx / 4f;
			shown[1] = near ? target[1] : shown[1] + dy / 4f;
			moving |= !near;
		}
		return moving;
	}

	/// <summary>
	/// Places each station's label at the first of the eight places around it whose box (the
	/// name's length and the font size) crosses no link and no label placed before it, or E when
	/// none is free. Stations go in file order, or by falling number of links when the label order
	/// is on.
	/// </summary>
	internal static void PlaceLabels(SysManager* manager)
	{
		byte* fields = (byte*)manager;
		int n = StationCount(manager);
		float zoom = *(float*)(fields + ManagerZoom);
		float height = *(float*)(fields + ManagerFontSize) * 96f / 72f, gap = StationRadius * zoom + LabelGap;
		int[] order = Enumerable.Range(0, n).ToArray();
		if (*(fields + ManagerLabelOrder) != 0)
		{
			order = order.OrderByDescending(i => IntVectorSize((std.IntVector*)((byte*)GetStation(manager, i) + NodeLinks))).ToArray();
		}
		float* boxes = stackalloc float[4 * Math.Max(n, 1)];
		for (int placed = 0; placed < n; placed++)
		{
			int i = order[placed];
			float* p = Position(manager, i, NodeShown);
			float width = strlen((byte*)GetStation(manager, i) + NodeName) * height * 0.6f;
			float* box = boxes + 4 * placed;
			for (int place = 0; place <= 8; place++)
			{
				int factors = 4 * (place % 8);
				box[0] = zoom * p[0] + LabelPlaces[factors] * gap + LabelPlaces[factors + 1] * width;
				box[1] = zoom * p[1] + LabelPlaces[factors + 2] * gap + LabelPlaces[factors + 3] * height;
				box[2] = box[0] + width;
				box[3] = box[1] + height;
				if (place == 8 || LabelIsFree(manager, boxes, placed, zoom)) break;
			}
			float* label = Position(manager, i, NodeLabel);
			label[0] = box[0] - zoom * p[0];
			label[1] = box[3] - zoom * p[1];
		}
	}

	/// <summary>
	/// True when label box number count crosses no link and no box before it.
	/// </summary>
	private static bool LabelIsFree(SysManager* manager, float* boxes, int count, float zoom)
	{
		float* box = boxes + 4 * count;
		for (int j = 0; j < count; j++)
		{
			float* other = boxes + 4 * j;
			if (box[0] < other[2] && other[0] < box[2] && box[1] < other[3] && other[1] < box[3]) return false;
		}
		float ratio;
		for (int k = 0; k < LinkCount(manager); k++)
		{
			float* a = Position(manager, *(int*)((byte*)GetLink(manager, k) + EdgeFrom), NodeShown);
			float* b = Position(manager, *(int*)((byte*)GetLink(manager, k) + EdgeTo), NodeShown);
			float ax = zoom * a[0], ay = zoom * a[1], bx = zoom * b[0], by = zoom * b[1];
			if (ax > box[0] && ax < box[2] && ay > box[1] && ay < box[3] || bx > box[0] && bx < box[2] && by > box[1] && by < box[3]) return false;
			for (int side = 0; side < 4; side++)
			{
				int next = (side + 1) % 4;
				if (lineSegmentIntersection(ax, ay, bx, by, box[Corners[2 * side]], box[Corners[2 * side + 1]], box[Corners[2 * next]], box[Corners[2 * next + 1]], &ratio)) return false;
			}
		}
		return true;
	}
}

#pragma warning restore 1591
