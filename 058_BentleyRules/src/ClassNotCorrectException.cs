/*
 * Defines a serializable exception for when an object's class is not the one the code expected;
 * its constructors either pass a message through to the base exception or build one from the
 * expected and actual class names.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;
using Bentley.Exceptions;

namespace Bentley.Rules
	{
	[Serializable]
	public class ClassNotCorrectException : ProgrammerException
		{
					
		//---------------------------- Public general methods ----------------------------------------	

		public ClassNotCorrectException ()
			{
			}
		
		public ClassNotCorrectException ( String message ) : base (message)
			{
			}

		public ClassNotCorrectException ( String message, Exception innerException ) : base (message, innerException)
			{
			}
			
		/// <summary>
		/// Formats with the invariant culture, so the message reads the same on every machine; a
		/// newline separates the expected name from the actual one.
		/// </summary>
		public ClassNotCorrectException ( string expectedClassName, string actualClassName ) : 
			base ( String.Format ( CultureInfo.InvariantCulture, "The class was not what was expected.  Expected class: '{0}'\nActual class: '{1}'", expectedClassName, actualClassName ))
			{
			}
			
		/// <summary>
		/// Builds the same message as the two-name constructor and keeps the underlying exception
		/// as the inner exception.
		/// </summary>
		public ClassNotCorrectException ( string expectedClassName, string actualClassName, Exception innerException ) : 
			base ( String.Format ( CultureInfo.InvariantCulture, "The class was not what was expected.  Expected class: '{0}'\nActual class: '{1}'", expectedClassName, actualClassName ), innerException )
			{
			}
			
		//---------------------------- Protected constructors  ----------------------------------------
	
		protected ClassNotCorrectException ( SerializationInfo info, StreamingContext context ) : base (info, context)
			{
			}

		}
		
	}
