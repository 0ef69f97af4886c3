// Part of the stand-in for Visual Studio: one EnvDTE object, answering by member name only the
// members serzer calls; any other member throws, as nothing here may answer it.
namespace VisualStudio
{
    using System;
    using System.Collections.Generic;
    using Castle.DynamicProxy;

    public sealed class Stub : IInterceptor
    {
        private static readonly ProxyGenerator mGenerator = new ProxyGenerator();

        private readonly Dictionary<string, Func<object[], object>> mMembers = new Dictionary<string, Func<object[], object>>();

        /// <summary>
        /// Answers the property AName with AValue.
        /// </summary>
        public Stub Get(string AName, object AValue)
        {
            return Call("get_" + AName, lArgs => AValue);
        }

        /// <summary>
        /// Answers the method AName (or a property's get_ or set_ method) with AAnswer.
        /// </summary>
        public Stub Call(string AName, Func<object[], object> AAnswer)
        {
            mMembers[AName] = AAnswer;
            return this;
        }

        /// <summary>
        /// The object as T and as each of AAlso, e.g. a CodeElement that is also a CodeClass.
        /// </summary>
        public T As<T>(params Type[] AAlso)
        {
            return (T)mGenerator.CreateInterfaceProxyWithoutTarget(typeof(T), AAlso, this);
        }

        public void Intercept(IInvocation AInvocation)
        {
            Func<object[], object> lAnswer;

            if (!mMembers.TryGetValue(AInvocation.Method.Name, out lAnswer))
                throw new NotImplementedException(AInvocation.Method.DeclaringType.Name + "." + AInvocation.Method.Name);

            AInvocation.ReturnValue = lAnswer(AInvocation.Arguments);
        }
    }
}
