using System;
using System.Runtime.Serialization;
using System.Text;

namespace MiroRex.Mail
{
	/// <summary>
	/// Binds the types of a message or connection file: this library's own types, and the encodings
	/// with their fallbacks from System.Text. Any other type is refused.
	/// </summary>
	[CLSCompliant(true)]
	internal sealed class SmtpClientBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type != null && (type.Assembly == typeof(SmtpClientBinder).Assembly || (type.Assembly == typeof(Encoding).Assembly && type.Namespace == "System.Text")))
			{
				return type;
			}
			throw new SerializationException("A MiroRex.Mail file cannot hold the type " + typeName);
		}
	}
}
