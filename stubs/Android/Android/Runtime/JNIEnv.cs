// Stand-in for Xamarin.Android's Android.Runtime.JNIEnv: there is no Java VM here; JNI calls of generated bindings go
// to StandIn.Android.JavaVm, where the Java classes a binding wraps are stand-ins written in C# (a class that has none
// fails to load, as a missing jar would).
using System;

namespace Android.Runtime
{
    public static unsafe class JNIEnv
    {
        private static StandIn.Android.JavaVm Vm
        {
            get { return StandIn.Android.JavaVm.Instance; }
        }

        public static IntPtr Handle
        {
            get { return IntPtr.Zero; }
        }

        public static IntPtr FindClass(string classname)
        {
            return Vm.FindClass(classname);
        }

        public static IntPtr FindClass(string className, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle == IntPtr.Zero) cachedJniClassHandle = Vm.FindClass(className);
            return cachedJniClassHandle;
        }

        public static IntPtr FindClass(Type type)
        {
            return Vm.FindClass(StandIn.Android.Manifest.JavaNameOf(type).Replace('.', '/'));
        }

        public static IntPtr GetObjectClass(IntPtr jobject) { return Vm.ClassOf(jobject); }
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) { return Vm.IsInstanceOf(obj, clazz); }
        public static string GetClassNameFromInstance(IntPtr jobject) { return Vm.ClassNameOf(jobject); }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) { return Vm.Member(kls, name, signature, false); }
        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) { return Vm.Member(kls, name, signature, true); }
        public static IntPtr GetFieldID(IntPtr kls, string name, string signature) { return Vm.Member(kls, name, signature, false); }
        public static IntPtr GetStaticFieldID(IntPtr kls, string name, string signature) { return Vm.Member(kls, name, signature, true); }

        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) { return Vm.Allocate(jclass); }
        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId) { return Vm.Allocate(jclass); }
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* constructorParameters) { return Vm.Allocate(FindClass(type)); }
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature) { return Vm.Allocate(FindClass(type)); }
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) { Vm.Construct(instance, constructorId, Args(constructorParameters, constructorId)); }
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId) { Vm.Construct(instance, constructorId, new JValue[0]); }
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* constructorParameters) { Vm.Construct(instance, jniCtorSignature, Args(constructorParameters, jniCtorSignature)); }
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature) { Vm.Construct(instance, jniCtorSignature, new JValue[0]); }

        private static JValue[] Args(JValue* parameters, IntPtr memberId)
        {
            return Args(parameters, Vm.SignatureOf(memberId));
        }

        private static JValue[] Args(JValue* parameters, string signature)
        {
            int count = StandIn.Android.JavaVm.ParameterCount(signature);
            var args = new JValue[count];
            for (int i = 0; i < count && parameters != null; i++) args[i] = parameters[i];
            return args;
        }

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) { return Vm.CallObject(jobject, jmethod, new JValue[0]); }
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) { return Vm.CallObject(jobject, jmethod, Args(parms, jmethod)); }
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) { return Vm.CallObject(jobject, jmethod, new JValue[0]); }
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) { return Vm.CallObject(jobject, jmethod, Args(parms, jmethod)); }
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod) { Vm.Call(jobject, jmethod, new JValue[0]); }
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) { Vm.Call(jobject, jmethod, Args(parms, jmethod)); }
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) { Vm.Call(jobject, jmethod, new JValue[0]); }
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) { Vm.Call(jobject, jmethod, Args(parms, jmethod)); }
        public static long CallLongMethod(IntPtr jobject, IntPtr jmethod) { return Convert.ToInt64(Vm.Call(jobject, jmethod, new JValue[0]) ?? 0L); }
        public static long CallNonvirtualLongMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) { return CallLongMethod(jobject, jmethod); }
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod) { return Vm.Call(jobject, jmethod, new JValue[0]) is bool b && b; }
        public static bool CallStaticBooleanMethod(IntPtr jclass, IntPtr jmethod) { return Vm.Call(jclass, jmethod, new JValue[0]) is bool b && b; }
        public static bool CallStaticBooleanMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) { return Vm.Call(jclass, jmethod, Args(parms, jmethod)) is bool b && b; }
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod) { return Vm.CallObject(jclass, jmethod, new JValue[0]); }
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) { return Vm.CallObject(jclass, jmethod, Args(parms, jmethod)); }

        public static IntPtr GetObjectField(IntPtr jobject, IntPtr jfieldID) { return Vm.GetField(jobject, jfieldID); }
        public static void SetField(IntPtr jobject, IntPtr jfieldID, IntPtr value) { Vm.SetField(jobject, jfieldID, value); }
        public static IntPtr GetStaticObjectField(IntPtr jclass, IntPtr jfieldID) { return Vm.GetField(jclass, jfieldID); }
        public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, IntPtr value) { Vm.SetField(jclass, jfieldID, value); }
        public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, bool value) { Vm.SetFieldValue(jclass, jfieldID, value); }
        public static bool GetStaticBooleanField(IntPtr jclass, IntPtr jfieldID) { return Vm.GetFieldValue(jclass, jfieldID) is bool b && b; }

        public static IntPtr NewString(string text) { return text == null ? IntPtr.Zero : new Java.Lang.String(text).Handle; }
        public static string GetString(IntPtr value, JniHandleOwnership transfer) { return StandIn.Android.JavaPeers.Get(value)?.ToString(); }
        public static IntPtr ToLocalJniHandle(IJavaObject value) { return value == null ? IntPtr.Zero : value.Handle; }
        public static void DeleteLocalRef(IntPtr jobject) { }
        public static IntPtr NewGlobalRef(IntPtr jobject) { return jobject; }
        public static void DeleteGlobalRef(IntPtr jobject) { }
    }
}
