// Stand-in for the Android device's Java bridge: each object keeps its class name and the calls made to it.
using System.Collections.Generic;

namespace UnityEngine {

	public class AndroidJavaObject {
		protected readonly string className;
		protected readonly List<string> calls = new List<string>();
		private readonly object[] args;

		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			this.args = args;
		}

		// The calls made on an Intent build it and answer the same object.
		public T Call<T>(string methodName, params object[] args) {
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			return (T)(object)this;
		}

		// A void call asks the host, as startActivity does.
		public void Call(string methodName, params object[] args) {
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			Engine.Ask(className + "." + calls[calls.Count - 1]);
		}

		public override string ToString() {
			return className + "(" + string.Join(", ", args) + ")" + string.Concat(calls.ConvertAll(c => "." + c));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		private static readonly AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");

		public AndroidJavaClass(string className) : base(className) {
		}

		// UnityPlayer.currentActivity is the one activity; any other field answers its own name.
		public T GetStatic<T>(string fieldName) {
			return (T)(fieldName == "currentActivity" ? currentActivity : (object)fieldName);
		}

		// A static factory such as Uri.parse answers a new object of this class made from the arguments.
		public T CallStatic<T>(string methodName, params object[] args) {
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			return (T)(object)new AndroidJavaObject(className, args);
		}
	}
}
