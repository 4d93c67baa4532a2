// Stand-in support: the Java side of generated JNI bindings. There is no Java VM; a Java class a binding uses is a
// stand-in registered here (name -> JavaClass with C# methods and fields). Instances keep their fields; strings and
// other objects pass as peer handles (JavaPeers).
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace StandIn.Android
{
    public sealed class JavaVm
    {
        public static readonly JavaVm Instance = new JavaVm();

        private readonly Dictionary<string, JavaClass> _classes = new Dictionary<string, JavaClass>(StringComparer.Ordinal);
        private readonly Dictionary<IntPtr, object> _objects = new Dictionary<IntPtr, object>();

        /// <summary>Makes a stand-in Java class available to bindings (by its JNI name, e.g. "com/example/Foo").</summary>
        public void Register(JavaClass javaClass)
        {
            lock (_classes)
            {
                _classes[javaClass.Name] = javaClass;
            }
        }

        public IntPtr FindClass(string name)
        {
            JavaClass javaClass;
            lock (_classes)
            {
                _classes.TryGetValue(name, out javaClass);
            }
            if (javaClass == null) throw new Java.Lang.ClassNotFoundException("Didn't find class \"" + name.Replace('/', '.') + "\" (no stand-in for it)");
            return Handle(javaClass);
        }

        private IntPtr Handle(object value)
        {
            var handle = JavaPeers.Register(value);
            lock (_objects)
            {
                _objects[handle] = value;
            }
            return handle;
        }

        private object ObjectOf(IntPtr handle)
        {
            lock (_objects)
            {
                if (_objects.TryGetValue(handle, out var value)) return value;
            }
            return JavaPeers.Get(handle);
        }

        public IntPtr Member(IntPtr kls, string name, string signature, bool isStatic)
        {
            return Handle(new MemberRef { Class = (JavaClass)ObjectOf(kls), Name = name, Signature = signature, IsStatic = isStatic });
        }

        public string SignatureOf(IntPtr memberId)
        {
            return (ObjectOf(memberId) as MemberRef)?.Signature ?? "()V";
        }

        public IntPtr Allocate(IntPtr kls)
        {
            var javaClass = (JavaClass)ObjectOf(kls);
            return Handle(new JavaInstance(javaClass));
        }

        public void Construct(IntPtr instance, IntPtr constructorId, JValue[] args)
        {
            var member = (MemberRef)ObjectOf(constructorId);
            Construct(instance, member.Signature, args);
        }

        public void Construct(IntPtr instance, string signature, JValue[] args)
        {
            var javaInstance = (JavaInstance)ObjectOf(instance);
            javaInstance.Class.Invoke(javaInstance, "<init>", signature, args);
        }

        public object Call(IntPtr target, IntPtr methodId, JValue[] args)
        {
            var member = (MemberRef)ObjectOf(methodId);
            var self = ObjectOf(target);
            var instance = self as JavaInstance;
            return member.Class.Invoke(instance, member.Name, member.Signature, args);
        }

        public IntPtr CallObject(IntPtr target, IntPtr methodId, JValue[] args)
        {
            return ToHandle(Call(target, methodId, args));
        }

        public IntPtr GetField(IntPtr target, IntPtr fieldId)
        {
            return ToHandle(GetFieldValue(target, fieldId));
        }

        public object GetFieldValue(IntPtr target, IntPtr fieldId)
        {
            var member = (MemberRef)ObjectOf(fieldId);
            var owner = member.IsStatic ? (IFieldOwner)member.Class : (JavaInstance)ObjectOf(target);
            return owner.GetField(member.Name);
        }

        public void SetField(IntPtr target, IntPtr fieldId, IntPtr value)
        {
            var member = (MemberRef)ObjectOf(fieldId);
            var owner = member.IsStatic ? (IFieldOwner)member.Class : (JavaInstance)ObjectOf(target);
            owner.SetField(member.Name, JavaPeers.Get(value));
        }

        public void SetFieldValue(IntPtr target, IntPtr fieldId, object value)
        {
            var member = (MemberRef)ObjectOf(fieldId);
            var owner = member.IsStatic ? (IFieldOwner)member.Class : (JavaInstance)ObjectOf(target);
            owner.SetField(member.Name, value);
        }

        public IntPtr ClassOf(IntPtr jobject)
        {
            var instance = ObjectOf(jobject) as JavaInstance;
            return instance == null ? IntPtr.Zero : Handle(instance.Class);
        }

        public bool IsInstanceOf(IntPtr jobject, IntPtr kls)
        {
            var instance = ObjectOf(jobject) as JavaInstance;
            return instance != null && instance.Class == ObjectOf(kls);
        }

        public string ClassNameOf(IntPtr jobject)
        {
            var value = ObjectOf(jobject);
            if (value is JavaInstance instance) return instance.Class.Name.Replace('/', '.');
            return value == null ? null : Manifest.JavaNameOf(value.GetType());
        }

        private static IntPtr ToHandle(object value)
        {
            switch (value)
            {
                case null: return IntPtr.Zero;
                case string s: return new Java.Lang.String(s).Handle;
                case IJavaObject o: return o.Handle;
                default: return JavaPeers.Register(value);
            }
        }

        /// <summary>The number of parameters of a JNI method signature such as "(Ljava/lang/String;I)V".</summary>
        public static int ParameterCount(string signature)
        {
            if (string.IsNullOrEmpty(signature) || signature[0] != '(') return 0;
            int count = 0;
            for (int i = 1; i < signature.Length && signature[i] != ')'; i++)
            {
                while (signature[i] == '[') i++;
                if (signature[i] == 'L') i = signature.IndexOf(';', i);
                count++;
            }
            return count;
        }

        private sealed class MemberRef
        {
            public JavaClass Class;
            public string Name;
            public string Signature;
            public bool IsStatic;
        }
    }

    public interface IFieldOwner
    {
        object GetField(string name);

        void SetField(string name, object value);
    }

    /// <summary>A Java object of a stand-in class (its fields).</summary>
    public sealed class JavaInstance : IFieldOwner
    {
        private readonly Dictionary<string, object> _fields = new Dictionary<string, object>();

        public JavaInstance(JavaClass javaClass)
        {
            Class = javaClass;
        }

        public JavaClass Class { get; private set; }

        public object GetField(string name)
        {
            lock (_fields)
            {
                return _fields.TryGetValue(name, out var value) ? value : null;
            }
        }

        public void SetField(string name, object value)
        {
            lock (_fields)
            {
                _fields[name] = value;
            }
        }
    }

    /// <summary>A stand-in Java class: its methods (by name and JNI signature) and static fields.</summary>
    public sealed class JavaClass : IFieldOwner
    {
        private readonly Dictionary<string, Func<JavaInstance, JValue[], object>> _methods = new Dictionary<string, Func<JavaInstance, JValue[], object>>(StringComparer.Ordinal);
        private readonly Dictionary<string, object> _statics = new Dictionary<string, object>();

        public JavaClass(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public JavaClass Method(string name, string signature, Func<JavaInstance, JValue[], object> body)
        {
            _methods[name + signature] = body;
            return this;
        }

        public object Invoke(JavaInstance self, string name, string signature, JValue[] args)
        {
            if (!_methods.TryGetValue(name + signature, out var body))
            {
                if (name == "<init>") return null;
                throw new Java.Lang.RuntimeException("java.lang.NoSuchMethodError: " + Name.Replace('/', '.') + "." + name + signature);
            }
            return body(self, args);
        }

        public object GetField(string name)
        {
            lock (_statics)
            {
                return _statics.TryGetValue(name, out var value) ? value : null;
            }
        }

        public void SetField(string name, object value)
        {
            lock (_statics)
            {
                _statics[name] = value;
            }
        }

        /// <summary>The string (or peer) an argument handle stands for.</summary>
        public static object Arg(JValue value)
        {
            return JavaPeers.Get(value.L);
        }
    }
}
