// Stand-in for the Unity engine's math types (UnityEngine): vectors, rotations, planes, rays, boxes,
// colours, layer masks and the frustum tests, computed for real. Only the members the project calls,
// plus what a host needs to place things in a scene.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }

        public void Normalize()
        {
            float m = magnitude;
            this = m > 1e-5f ? this / m : zero;
        }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>Rotation by z, then x, then y degrees about the world axes, as in Unity.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(new Vector3(0, 0, 1), z);
        }

        static Quaternion Axis(Vector3 axis, float degrees)
        {
            double half = degrees * Math.PI / 360;
            Vector3 v = axis * (float)Math.Sin(half);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Mathf
    {
        public static float Min(float a, float b) { return a < b ? a : b; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float value { get { return (float)random.NextDouble(); } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            direction.Normalize();
            this.direction = direction;
        }

        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            inNormal.Normalize();
            normal = inNormal;
            distance = -Vector3.Dot(inNormal, inPoint);
        }

        public Plane(Vector3 a, Vector3 b, Vector3 c) : this(Vector3.Cross(b - a, c - a), a) { }

        /// <summary>True on the side the normal points to.</summary>
        public bool GetSide(Vector3 point) { return Vector3.Dot(normal, point) + distance > 0; }

        /// <summary>Distance along the ray to the plane; false when parallel or behind the origin.</summary>
        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, normal);
            if (Math.Abs(along) < 1e-6f)
            {
                enter = 0;
                return false;
            }
            enter = -(Vector3.Dot(ray.origin, normal) + distance) / along;
            return enter > 0;
        }
    }

    public struct Bounds
    {
        public Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }

        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
    }

    public static class GeometryUtility
    {
        /// <summary>The camera's six frustum planes (left, right, bottom, top, near, far), normals inward.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            Vector3 forward = t.TransformDirection(new Vector3(0, 0, 1));
            Vector3 right = t.TransformDirection(new Vector3(1, 0, 0));
            Vector3 up = t.TransformDirection(new Vector3(0, 1, 0));
            double halfV = camera.fieldOfView * Math.PI / 360;
            double halfH = Math.Atan(Math.Tan(halfV) * camera.aspect);
            Vector3 Side(Vector3 axis, double half) { return axis * (float)Math.Cos(half) + forward * (float)Math.Sin(half); }
            return new[] {
                new Plane(Side(right, halfH), t.position),
                new Plane(Side(right * -1, halfH), t.position),
                new Plane(Side(up, halfV), t.position),
                new Plane(Side(up * -1, halfV), t.position),
                new Plane(forward, t.position + forward * camera.nearClipPlane),
                new Plane(forward * -1, t.position + forward * camera.farClipPlane),
            };
        }

        /// <summary>True when the box is inside every plane or crosses it.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane p in planes)
            {
                Vector3 e = bounds.extents;
                Vector3 farthest = bounds.center + new Vector3(p.normal.x >= 0 ? e.x : -e.x, p.normal.y >= 0 ? e.y : -e.y, p.normal.z >= 0 ? e.z : -e.z);
                if (Vector3.Dot(p.normal, farthest) + p.distance < 0) return false;
            }
            return true;
        }
    }
}
