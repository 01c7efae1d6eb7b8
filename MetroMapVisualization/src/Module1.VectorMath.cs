using System;

internal partial class Module1
{
    // ===============================
    // =========== vector4 ===========
    // ===============================

    // Assign inX, inY, inZ, inW to a
    internal static unsafe vector4* SetVector4(vector4* a, float inX, float inY, float inZ, float inW)
    {
        a->x = inX;
        a->y = inY;
        a->z = inZ;
        a->w = inW;
        return a;
    }

    // Set vector to what v is
    internal static unsafe vector4* SetVector4(vector4* a, vector4* v)
    {
        a->x = v->x;
        a->y = v->y;
        a->z = v->z;
        a->w = v->w;
        return a;
    }

    internal static unsafe vector4* SetVector4(vector4* a, vector3* v)
    {
        a->x = v->x;
        a->y = v->y;
        a->z = v->z;
        // w is set to 0 when widening from three components.
        a->w = 0;
        return a;
    }

    internal static unsafe vector4* SetVector4(vector4* a, vector2* v)
    {
        a->x = v->x;
        a->y = v->y;
        // z and w are set to 0 when widening from two components.
        a->z = 0;
        a->w = 0;
        return a;
    }

    internal static unsafe float* GetComponent(vector4* a, uint index)
    {
        // Float index is turned into a byte offset with index * 4, so index 2 lands 8 bytes in.
        // Nothing checks index, and values above 3 point past the vector.
        return (float*)((byte*)a + (index << 2));
    }

    // It functions the same as GetComponent()
    internal static unsafe float* ComponentAt(vector4* a, uint index)
    {
        return (float*)((byte*)a + (index << 2));
    }

    // It functions the same as SetVector4()
    internal static unsafe vector4* AssignVector4(vector4* a, vector4* v)
    {
        a->x = v->x;
        a->y = v->y;
        a->z = v->z;
        a->w = v->w;
        return a;
    }

    internal static unsafe vector4* AssignVector4(vector4* a, vector3* v)
    {
        a->x = v->x;
        a->y = v->y;
        a->z = v->z;
        a->w = 0;
        return a;
    }

    internal static unsafe vector4* AssignVector4(vector4* a, vector2* v)
    {
        a->x = v->x;
        a->y = v->y;
        a->z = 0;
        a->w = 0;
        return a;
    }

    // ======================================================================
    // ============ Basic Vector Computation Within One Object Data============
    // ======================================================================

    // Add v to a, and store back in a
    internal static unsafe vector4* AddVector4(vector4* a, vector4* v)
    {
        a->x += v->x;
        a->y += v->y;
        a->z += v->z;
        a->w += v->w;
        return a;
    }

    // Subtract v from a, and store back in a
    internal static unsafe vector4* SubtractVector4(vector4* a, vector4* v)
    {
        a->x -= v->x;
        a->y -= v->y;
        a->z -= v->z;
        a->w -= v->w;
        return a;
    }

    // Multiply a by scalar f, and store back in a
    internal static unsafe vector4* ScaleVector4(vector4* a, float f)
    {
        a->x *= f;
        a->y *= f;
        a->z *= f;
        a->w *= f;
        return a;
    }

    // Divide a by scalar f, and store back in a
    internal static unsafe vector4* DivideVector4(vector4* a, float f)
    {
        // Float division by zero gives infinity or NaN rather than throwing.
        a->x /= f;
        a->y /= f;
        a->z /= f;
        a->w /= f;
        return a;
    }

    // Compare if a and b are equal
    internal static unsafe bool AreEqual(vector4* a, vector4* b)
    {
        // Exact float comparison with no tolerance. Any NaN component makes the result false, and
        // -0 equals 0.
        return a->x == b->x && a->y == b->y && a->z == b->z && a->w == b->w ? true : false;
    }

    // Compare if a and b are not equal
    internal static unsafe bool AreNotEqual(vector4* a, vector4* b)
    {
        // This is the exact negation of the equality test, so a NaN component makes the result
        // true.
        return a->x == b->x && a->y == b->y && a->z == b->z && a->w == b->w ? false : true;
    }

    // Compare if a and b are equal
    internal static unsafe bool AreEqual(vector3* a, vector3* b)
    {
        return a->x == b->x && a->y == b->y && a->z == b->z;
    }

    // Compare if a and b are not equal
    internal static unsafe bool AreNotEqual(vector3* a, vector3* b)
    {
        return !AreEqual(a, b);
    }

    // ======================================================================
    // ============ Basic Vector Computation Out of One Object Data============
    // ======================================================================

    // Add a and b, and store in c
    internal static unsafe vector4* Add(vector4* c, vector4* a, vector4* b)
    {
        // c receives a before b is added. If c is the same vector as b, b is overwritten first and
        // the result is a + a.
        c->x = a->x;
        c->y = a->y;
        c->z = a->z;
        c->w = a->w;
        AddVector4(c, b);
        return c;
    }

    // Subtract b from a, and store in c
    internal static unsafe vector4* Subtract(vector4* c, vector4* a, vector4* b)
    {
        // c receives a before b is subtracted. If c is the same vector as b, the result is always
        // zero.
        c->x = a->x;
        c->y = a->y;
        c->z = a->z;
        c->w = a->w;
        SubtractVector4(c, b);
        return c;
    }

    // Multiply v by scalar f, and store in a
    internal static unsafe vector4* Multiply(vector4* a, vector4* v, float f)
    {
        a->x = v->x * f;
        a->y = v->y * f;
        a->z = v->z * f;
        a->w = v->w * f;
        return a;
    }

    // Multiply v by scalar f, and store in a
    internal static unsafe vector4* Multiply(vector4* a, float f, vector4* v)
    {
        a->x = v->x * f;
        a->y = v->y * f;
        a->z = v->z * f;
        a->w = v->w * f;
        return a;
    }

    // Divide v by scalar f, and store in a
    internal static unsafe vector4* Divide(vector4* a, vector4* v, float f)
    {
        a->x = v->x / f;
        a->y = v->y / f;
        a->z = v->z / f;
        a->w = v->w / f;
        return a;
    }

    // Negate a, and store in b
    internal static unsafe vector4* NegateVector4(vector4* b, vector4* a)
    {
        // Negated values are held in temporaries first, so b may be the same vector as a.
        float _x, _y, _z, _w;
        _x = -a->x;
        _y = -a->y;
        _z = -a->z;
        _w = -a->w;

        b->x = _x;
        b->y = _y;
        b->z = _z;
        b->w = _w;
        return b;
    }

    // ======================================================================
    // ============ Other Vector Computation Within One Object Data===========
    // ======================================================================

    // Set Vector Values To a
    internal static unsafe void SetVector4Values(vector4* a, float xIn, float yIn, float zIn, float wIn)
    {
        a->x = xIn;
        a->y = yIn;
        a->z = zIn;
        a->w = wIn;
    }

    // d = sqrt(x * x + y * y + z * z + w * w)
    internal static unsafe float GetVector4Length(vector4* a)
    {
        return (float)Math.Sqrt(a->x * a->x + a->y * a->y + a->z * a->z + a->w * a->w);
    }

    // d = (x * x + y * y + z * z + w * w)
    internal static unsafe float GetVector4LengthSquared(vector4* a)
    {
        // Squared length avoids the square root. It can be compared against a squared threshold,
        // for example 4 for a length of 2.
        return a->x * a->x + a->y * a->y + a->z * a->z + a->w * a->w;
    }

    // Check If a Is a Zero Vector
    internal static unsafe bool IsZeroVector4(vector4* a)
    {
        // Exact test, so -0.0 counts as zero but tiny leftover values do not.
        return (a->x == 0.0f && a->y == 0.0f && a->z == 0.0f && a->w == 0.0f) ? true : false;
    }

    // Normalize The Vector
    internal static unsafe vector4* NormalizeVector4(vector4* a)
    {
        // Length uses all four components, including w.
        float d = (float)Math.Sqrt(a->x * a->x + a->y * a->y + a->z * a->z + a->w * a->w);

        // A zero-length vector gets factor 0 and stays all zeros instead of being divided by zero.
        // A vector with length 5 gets factor 0.2.
        if (d > 0)
        {
            d = (float)(1.0 / d);
        }
        else
        {
            d = 0 ;
        }

        a->x *= d;
        a->y *= d;
        a->z *= d;
        a->w *= d;

        return a;
    }

    // d = (a->x * b->x + a->y * b->y + a->z * b->z + a->w * b->w)
    internal static unsafe float DotProduct(vector2* a, vector2* b)
    {
        return a->x * b->x + a->y * b->y;
    }

    internal static unsafe float DotProduct(vector3* a, vector3* b)
    {
        return a->x * b->x + a->y * b->y + a->z * b->z;
    }

    internal static unsafe float DotProduct(vector4* a, vector4* b)
    {
        return a->x * b->x + a->y * b->y + a->z * b->z + a->w * b->w;
    }

    // Cross product
    internal static unsafe vector3* CrossProduct(vector3* c, vector3* a, vector3* b)
    {
        // This is the right-handed cross product: x̂ × ŷ gives ẑ. c must not be the same vector as
        // a or b, because c->x is written before a->x and b->x are read.
        c->x = a->y * b->z - a->z * b->y;
        c->y = a->z * b->x - a->x * b->z;
        c->z = a->x * b->y - a->y * b->x;

        return c;
    }

    // ============ matrix33 ============

    // Assign v to all values in this Matrix33
    internal static unsafe matrix33* SetMatrix33(matrix33* a, float v)
    {
        // This fills every entry, including the diagonal. A value of 0 gives the zero matrix, not
        // the identity.
        a->_00 = v;
        a->_01 = v;
        a->_02 = v;
        a->_10 = v;
        a->_11 = v;
        a->_12 = v;
        a->_20 = v;
        a->_21 = v;
        a->_22 = v;
        return a;
    }

    // Set this Matrix33 to what m is
    internal static unsafe matrix33* SetMatrix33(matrix33* a, matrix33* m)
    {
        a->_00 = m->_00;
        a->_01 = m->_01;
        a->_02 = m->_02;
        a->_10 = m->_10;
        a->_11 = m->_11;
        a->_12 = m->_12;
        a->_20 = m->_20;
        a->_21 = m->_21;
        a->_22 = m->_22;
        return a;
    }

    // Load matrix according to v0, v1, v2
    internal static unsafe matrix33* SetMatrix33(matrix33* a, vector3* v0, vector3* v1, vector3* v2)
    {
        // Each vector becomes one row: v0 fills row 0, v1 row 1, v2 row 2.
        a->_00 = v0->x;
        a->_01 = v0->y;
        a->_02 = v0->z;
        a->_10 = v1->x;
        a->_11 = v1->y;
        a->_12 = v1->z;
        a->_20 = v2->x;
        a->_21 = v2->y;
        a->_22 = v2->z;
        return a;
    }

    internal static unsafe vector3* GetRow(matrix33* a, uint i)
    {
        // Row i starts i * 12 bytes in (three 4-byte floats per row), so i = 2 points at _20.
        // Nothing checks i, and i > 2 points past the matrix.
        return (vector3*)((byte*)a + i * 12);
    }

    // It functions the same as GetRow()
    internal static unsafe vector3* RowAt(matrix33* a, uint i)
    {
        return (vector3*)((byte*)a + i * 12);
    }

    // ======================================================================
    // ============ Basic Matrix33 Computation Within One Object Data ========
    // ======================================================================

    // Set a to what m is
    // It functions the same as SetMatrix33(a, m)
    internal static unsafe matrix33* AssignMatrix33(matrix33* a, matrix33* m)
    {
        a->_00 = m->_00;
        a->_01 = m->_01;
        a->_02 = m->_02;
        a->_10 = m->_10;
        a->_11 = m->_11;
        a->_12 = m->_12;
        a->_20 = m->_20;
        a->_21 = m->_21;
        a->_22 = m->_22;
        return a;
    }

    // Add m to a, and store back in a
    internal static unsafe matrix33* AddMatrix33(matrix33* a, matrix33* m)
    {
        a->_00 += m->_00;
        a->_01 += m->_01;
        a->_02 += m->_02;
        a->_10 += m->_10;
        a->_11 += m->_11;
        a->_12 += m->_12;
        a->_20 += m->_20;
        a->_21 += m->_21;
        a->_22 += m->_22;
        return a;
    }

    // Subtract m from a, and store back in a
    internal static unsafe matrix33* SubtractMatrix33(matrix33* a, matrix33* m)
    {
        a->_00 -= m->_00;
        a->_01 -= m->_01;
        a->_02 -= m->_02;
        a->_10 -= m->_10;
        a->_11 -= m->_11;
        a->_12 -= m->_12;
        a->_20 -= m->_20;
        a->_21 -= m->_21;
        a->_22 -= m->_22;
        return a;
    }

    // Multiply a by scalar f, and store back in a
    internal static unsafe matrix33* MultiplyMatrix33(matrix33* a, float f)
    {
        a->_00 *= f;
        a->_01 *= f;
        a->_02 *= f;
        a->_10 *= f;
        a->_11 *= f;
        a->_12 *= f;
        a->_20 *= f;
        a->_21 *= f;
        a->_22 *= f;
        return a;
    }

    // Multiply a by m (a = a * m, row-major), and store back in a
    internal static unsafe matrix33* MultiplyMatrix33(matrix33* a, matrix33* m)
    {
        matrix33 t = *a;
        a->_00 = t._00 * m->_00 + t._01 * m->_10 + t._02 * m->_20;
        a->_01 = t._00 * m->_01 + t._01 * m->_11 + t._02 * m->_21;
        a->_02 = t._00 * m->_02 + t._01 * m->_12 + t._02 * m->_22;
        a->_10 = t._10 * m->_00 + t._11 * m->_10 + t._12 * m->_20;
        a->_11 = t._10 * m->_01 + t._11 * m->_11 + t._12 * m->_21;
        a->_12 = t._10 * m->_02 + t._11 * m->_12 + t._12 * m->_22;
        a->_20 = t._20 * m->_00 + t._21 * m->_10 + t._22 * m->_20;
        a->_21 = t._20 * m->_01 + t._21 * m->_11 + t._22 * m->_21;
        a->_22 = t._20 * m->_02 + t._21 * m->_12 + t._22 * m->_22;
        return a;
    }

    // Divide a by scalar f, and store back in a
    internal static unsafe matrix33* DivideMatrix33(matrix33* a, float f)
    {
        // f = 0 turns every entry into infinity or NaN; no exception is raised.
        a->_00 /= f;
        a->_01 /= f;
        a->_02 /= f;
        a->_10 /= f;
        a->_11 /= f;
        a->_12 /= f;
        a->_20 /= f;
        a->_21 /= f;
        a->_22 /= f;
        return a;
    }

    // Compare if a and b are equal
    internal static unsafe bool AreEqual(matrix33* a, matrix33* b)
    {
        if (a->_00 == b->_00 && a->_01 == b->_01 && a->_02 == b->_02
            && a->_10 == b->_10 && a->_11 == b->_11 && a->_12 == b->_12
            && AreEqual(GetRow(a, 2), GetRow(b, 2)))
            return true;
        else
            return false;
    }

    // Compare if a and b are not equal
    internal static unsafe bool AreNotEqual(matrix33* a, matrix33* b)
    {
        if (a->_00 == b->_00 && a->_01 == b->_01 && a->_02 == b->_02
            && a->_10 == b->_10 && a->_11 == b->_11 && a->_12 == b->_12
            && !AreNotEqual(GetRow(a, 2), GetRow(b, 2)))
            return false;
        else
            return true;
    }

    // ======================================================================
    // ============ Basic Matrix33 Computation Out of One Object Data=========
    // ======================================================================

    // Add a and b, and store in c
    internal static unsafe matrix33* Add(matrix33* c, matrix33* a, matrix33* b)
    {
        // c takes a's values before b is added, so c must not be the same matrix as b.
        SetMatrix33(c, a);
        AddMatrix33(c, b);
        return c;
    }

    // Subtract b from a, and store in c
    internal static unsafe matrix33* Subtract(matrix33* c, matrix33* a, matrix33* b)
    {
        // c takes a's values before b is subtracted, so c must not be the same matrix as b.
        SetMatrix33(c, a);
        SubtractMatrix33(c, b);
        return c;
    }

    // Multiply a by b, and store in c
    internal static unsafe matrix33* Multiply(matrix33* c, matrix33* a, matrix33* b)
    {
        SetMatrix33(c, a);
        MultiplyMatrix33(c, b);
        return c;
    }


    // Multiply vector 'v' by the matrix 'm', placing the result in 'a'.
    internal static unsafe vector3* Multiply(vector3* a, matrix33* m, vector3* v)
    {
        // Treats v as a row vector times m: each result component is v dotted with one column of
        // m. a must not be the same vector as v, because a->x is written before v->x is read again
        // on the next lines.
        a->x = m->_10 * v->y + m->_00 * v->x + m->_20 * v->z;
        a->y = m->_01 * v->x + m->_11 * v->y + m->_21 * v->z;
        a->z = m->_02 * v->x + m->_12 * v->y + m->_22 * v->z;
        return a;
    }

    // Multiply the matrix 'm' by vector 'v', placing the result in 'a'.
    internal static unsafe vector3* Multiply(vector3* a, vector3* v, matrix33* m)
    {
        // Each result component is one row of m dotted with v, so this equals multiplying by the
        // transpose of the other overload's matrix. a must not be the same vector as v.
        a->x = v->y * m->_01 + v->x * m->_00 + v->z * m->_02;
        a->y = v->y * m->_11 + v->x * m->_10 + v->z * m->_12;
        a->z = v->y * m->_21 + v->x * m->_20 + v->z * m->_22;
        return a;
    }

    // Multiply the Matrix m by scalar f, and store in a
    internal static unsafe matrix33* Multiply(matrix33* a, float f, matrix33* m)
    {
        SetMatrix33(a, m);
        MultiplyMatrix33(a, f);
        return a;
    }

    internal static unsafe matrix33* Multiply(matrix33* a, matrix33* m, float f)
    {
        SetMatrix33(a, m);
        MultiplyMatrix33(a, f);
        return a;
    }

    // Divide the Matrix m by scalar f, and store in a
    internal static unsafe matrix33* Divide(matrix33* a, float f, matrix33* m)
    {
        SetMatrix33(a, m);
        DivideMatrix33(a, f);
        return a;
    }

    internal static unsafe matrix33* Divide(matrix33* a, matrix33* m, float f)
    {
        SetMatrix33(a, m);
        DivideMatrix33(a, f);
        return a;
    }

    // ===========================================
    // ============ matrix Calculation ============
    // ===========================================

    // 将当前矩阵设置为单位矩阵
    internal static unsafe matrix33* SetIdentityMatrix33(matrix33* a)
    {
        float* m;
        uint i = 0, j;


        // Writes the nine floats in row-major order as one flat run, so matrix33 must hold exactly
        // nine contiguous floats starting at _00. Only offsets 0, 4 and 8 get 1.
        for (m = (float*)a; i < 3; ++i)
        {
            for (j = 0; j < 3; ++j, ++m)
            {
                if (i == j) { *m = 1.0f; } else { *m = 0.0f; }
            }
        }
        return a;
    }

    // Transpose
    internal static unsafe matrix33* TransposeMatrix33(matrix33* a)
    {
        // Transposes in place by swapping each element above the diagonal with its mirror in the
        // row-major block of nine floats. For j = 1 it swaps floats 1↔3 and then 2↔6; for j = 2 it
        // swaps 5↔7. The j = 3 pass does nothing, and the diagonal (0, 4, 8) is never touched.
        float* m0;
        float* m1;
        uint i;
        int iOffset = 0;
        for (uint j = 1, k = 3; k > 0; ++j, iOffset += 3, --k)
        {
            if (j < 3)
            {
                // m0 starts just right of the diagonal in row j-1, and m1 starts just below it in
                // column j-1. m0 steps along the row by one float, m1 steps down the column by
                // three.
                m0 = (float*)a + (j + iOffset);
                m1 = (float*)a + (j + iOffset) + 2;
                // Row j-1 has 3 - j elements right of the diagonal, so it needs that many swaps.
                i = 3 - j;
                while (i-- > 0)
                {
                    float fTemp = *m0;
                    *m0 = *m1;
                    *m1 = fTemp;
                    m0 += 1;
                    m1 += 3;
                }
            }
        }
        return a;

    }
    // returns a rotation about the axis z by "rad" radians
    internal static unsafe matrix33* RotateRadMatrix33(matrix33* a, float rad)
    {
        float _cos, _sin;
        _sin = (float)Math.Sin(rad);
        _cos = (float)Math.Cos(rad);

        // In row-vector form, x' = x·cos - y·sin and y' = x·sin + y·cos. For example, rad = π/2
        // maps (1, 0) to (0, 1). Row 2 and column 2 stay as identity, so a translation row is
        // cleared.
        a->_00 = _cos;
        a->_10 = -_sin;
        a->_20 = 0;

        a->_01 = _sin;
        a->_11 = _cos;
        a->_21 = 0;

        a->_02 = 0;
        a->_12 = 0;
        a->_22 = 1;

        return a;
    }

    // returns a translation by delta x and delta y
    internal static unsafe matrix33* TranslateMatrix33(matrix33* a, float x, float y)
    {
        // Starting from identity makes sure the off-diagonal entries are 0 before the translation
        // is written.
        SetIdentityMatrix33(a);
        // Translation goes in row 2, which matches the row-vector convention: (x, y, 1) times this
        // matrix adds x and y to the point.
        a->_20 = x; a->_21 = y;
        return a;
    }

    //return a scale by factor x, y and z
    internal static unsafe matrix33* ScaleMatrix33(matrix33* a, float x, float y, float z)
    {
        // Starting from identity leaves the off-diagonal entries at 0, so only the diagonal
        // scales.
        SetIdentityMatrix33(a);
        a->_00 = x;
        a->_11 = y;
        a->_22 = z;
        return a;
    }

    // ============ matrix44 ============

    // Assign v to all values in this Matrix44
    internal static unsafe matrix44* SetMatrix44(matrix44* a, float v)
    {
        // This fills all sixteen entries with v, so it does not give an identity.
        a->_00 = v;
        a->_01 = v;
        a->_02 = v;
        a->_03 = v;
        a->_10 = v;
        a->_11 = v;
        a->_12 = v;
        a->_13 = v;
        a->_20 = v;
        a->_21 = v;
        a->_22 = v;
        a->_23 = v;
        a->_30 = v;
        a->_31 = v;
        a->_32 = v;
        a->_33 = v;
        return a;
    }

    // Set this Matrix44 to what m is
    internal static unsafe matrix44* SetMatrix44(matrix44* a, matrix44* m)
    {
        a->_00 = m->_00;
        a->_01 = m->_01;
        a->_02 = m->_02;
        a->_03 = m->_03;
        a->_10 = m->_10;
        a->_11 = m->_11;
        a->_12 = m->_12;
        a->_13 = m->_13;
        a->_20 = m->_20;
        a->_21 = m->_21;
        a->_22 = m->_22;
        a->_23 = m->_23;
        a->_30 = m->_30;
        a->_31 = m->_31;
        a->_32 = m->_32;
        a->_33 = m->_33;
        return a;
    }
}
