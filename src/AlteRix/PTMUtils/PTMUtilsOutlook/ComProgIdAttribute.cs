namespace AlteRix.PTMUtils.PTMUtilsOutlook
{
	using System;

	/// <summary>
	/// Defines the programmatic identifier for the associated class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Interface, AllowMultiple=false,
		 Inherited=false)]
	public sealed class ComProgIdAttribute : Attribute
	{
		private string _value;

		/// <summary>
		/// Returns an instance of ComProgIdAttribute that has been applied
		/// to the specified interface.
		/// </summary>
		/// <param name="interfaceType">The interface type.</param>
		/// <returns>A ComProgIdAttribute.</returns>
		public static ComProgIdAttribute GetAttribute(Type interfaceType)
		{
			if (interfaceType == null)
			{
				throw new ArgumentNullException("interfaceType");
			}

			// First, check if the interface has a ComProgIdAttribute applied to it.
			Type progIdAttribute = typeof(ComProgIdAttribute);
			// The inherit flag is ignored for interfaces, so only attributes declared directly on
			// this type are found here.
			object[] attrs = interfaceType.GetCustomAttributes(progIdAttribute, false);
			// If not, search through its inherited interfaces until we find one,
			// because .NET doesn't support interface inheritance
			// when finding custom attributes.
			if ((attrs == null) || (attrs.Length == 0))
			{
				// Falls back to the first inherited interface that carries the attribute, in the
				// order GetInterfaces returns them, which is not guaranteed to be stable.
				Type[] interfaces = interfaceType.GetInterfaces();
				foreach (Type type in interfaces)
				{
					interfaceType = type;
					attrs = interfaceType.GetCustomAttributes(progIdAttribute, false);
					if ((attrs != null) && (attrs.Length != 0))
					{
						break;
					}
				}
			}

			// Return the attribute if we found one.
			if ((attrs == null) || (attrs.Length == 0))
			{
				// Null means neither the interface nor any base interface declares a ProgID;
				// callers must handle that.
				return null;
			}
			else
			{
				// AllowMultiple is false, so at most one attribute exists on the matched
				// interface.
				return (ComProgIdAttribute)attrs[0];
			}
		}

		/// <summary>
		/// Creates a new ComProgIdAttribute instance.
		/// </summary>
		/// <param name="value">The prog ID to apply to the specified class.</param>
		public ComProgIdAttribute(string value)
		{
			_value = value;
		}

		/// <summary>
		/// Gets the programmatic identifier assigned to the class.
		/// </summary>
		public string Value
		{
			get { return _value; }
		}
	}
}
