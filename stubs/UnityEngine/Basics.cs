// Stand-in for Unity: Vector3, Mathf, Random, Time, Debug, Color and the inspector attributes.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 _a, Vector3 _b) => new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
        public static Vector3 operator -(Vector3 _a, Vector3 _b) => new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
        public static Vector3 operator *(Vector3 _a, float _d) => new Vector3(_a.x * _d, _a.y * _d, _a.z * _d);

        public static float Distance(Vector3 _a, Vector3 _b)
        {
            Vector3 d = _a - _b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 MoveTowards(Vector3 _current, Vector3 _target, float _maxDistanceDelta)
        {
            float distance = Distance(_current, _target);
            if (distance <= _maxDistanceDelta || distance == 0) return _target;
            return _current + (_target - _current) * (_maxDistanceDelta / distance);
        }

        /// <summary>
        /// A critically damped spring that reaches the target in about _smoothTime.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 _current, Vector3 _target, ref Vector3 _velocity, float _smoothTime)
        {
            float omega = 2f / _smoothTime;
            float step = omega * Time.deltaTime;
            float decay = 1f / (1f + step + 0.48f * step * step + 0.235f * step * step * step);
            Vector3 change = _current - _target;
            Vector3 temp = (_velocity + change * omega) * Time.deltaTime;
            _velocity = (_velocity - temp * omega) * decay;
            return _target + (change + temp) * decay;
        }

        public override string ToString()
        {
            return $"({x:F2}, {y:F2}, {z:F2})";
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float _value)
        {
            return (int)Math.Round(_value);
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int _min, int _max)
        {
            return generator.Next(_min, _max);
        }

        public static float Range(float _min, float _max)
        {
            return _min + (float)generator.NextDouble() * (_max - _min);
        }
    }

    /// <summary>
    /// Every frame lasts 0.02 s.
    /// </summary>
    public static class Time
    {
        internal static int frameCount;

        public static float deltaTime => 0.02f;
        public static float time => frameCount * deltaTime;
    }

    public static class Debug
    {
        public static void Log(object _message)
        {
            Console.Error.WriteLine(_message);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color black => new Color { a = 1 };
        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string _header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float _height)
        {
        }
    }
}
