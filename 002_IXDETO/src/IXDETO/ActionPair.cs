/*
 * Mutable value type that holds a script name and a method name; the constructor takes the script
 * first.
 */
using System;

namespace IXDETO
{
	public struct ActionPair
	{
		private String script;
		private String method;

		public ActionPair(String _script, String _action)
		{
			method = _action;
			script = _script;
		}

	
		public String Script{

			get {
				return script;
			}
			set {
				script = value;
			}
		}


		public String Method{

			get {
				return method;
			}
			set {
				method = value;
			}
		}
	
	
	}

}
