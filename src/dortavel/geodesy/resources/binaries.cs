namespace dortavel.geodesy.resources {
	using System;
	using System.IO;
	using System.Reflection;
	using System.ComponentModel.Design;
	
	/// <summary>
	///	Provides methods for programmatically interacting with embedded resources.
	/// </summary>
	public class binaries {
		public binaries() {}
		
		/// <summary>
		///	Gets the assembly that contains this class.
		/// </summary>
		public static Assembly Assembly { 
			get { return ClassType.Assembly; } 
		}
		
		/// <summary>
		///	Gets the type object for the containing class.
		/// </summary>
		public static Type ClassType { 
			get { return typeof(binaries); } 
		}

		/// <summary>
		/// Returns the specified resource as an object. Because .NET treats
		/// everything within an assembly as a resource, you can use this method
		/// to retrieve any object that is contained within the primary assembly.
		/// <example>		
		/// <code>
		/// Stream s = (Stream)dortavel.geodesy.resources.binaries.getEmbeddedResource("dortavel.pfpXX05.chenyx06_ETRF93.txt");
		/// </code>
		/// </example>
		/// </summary>
		/// <param name="resName">The token of the resource to load.</param>
		/// <returns>A System.IO.Stream that represents the resource stream.</returns>
		public static Stream getEmbeddedResource(string resName) {
			Assembly asm = Assembly;

			// Resources are named using a fully qualified name.
			resName = asm.GetName().Name + "." + resName;
			// Returns null when no resource has this full name. For example, "a.txt" in assembly
			// "X" is looked up as "X.a.txt".
			return asm.GetManifestResourceStream(resName);
		}


		/// <summary>
		/// At end of stream this returns "", the same as an empty line, so callers cannot tell the
		/// two apart. An unterminated last line is still returned.
		/// </summary>
		public static string readLine(ref StreamReader sr) {
			int c;
			string currentLine = "";
			// Read the next line
			while (sr.Peek() >= 0) {
				// Peek returns -1 at end of stream, so the loop stops there. The int from Read is
				// compared with 10 (LF) and 13 (CR) before it is cast to a char.
				c = sr.Read();
				// Handle LF text encoding
				if (c == 10) {
					// Then return the currentLine
					return currentLine;
				} else if (c == 13) {
					// Handle CR text encoding
					// check to see if LF text is next
					if (sr.Peek() == 10) {
						// We have CRLF text.
						// 	Then get LF character
						//	but discard it
						c = sr.Read();
					}
					// A lone CR ends the line too. Only one LF after it is consumed, so CR LF LF
					// gives an empty next line.
					return currentLine;
				}
				// Only other alternative is that we have one
				// or more regular characters
				currentLine += ((char)c).ToString();
			}
			// If we get to here, we reached the end of the file
			return currentLine;
		}

	}
}
