using System;
using System.Collections;

namespace DRADETEC.Writer.Header
{
	/// <summary>
	/// Header fields of a part, in the order added. Adding a name already held (in any case)
	/// replaces its data in place, so a part ends with one field of each name.
	/// </summary>
	public class HeaderCollection : CollectionBase
	{
		public void Add(string Name, string Data)
		{
			for(int i = 0; i < List.Count; i++){
				if(string.Equals(((HeaderString)List[i]).Name, Name, StringComparison.OrdinalIgnoreCase)){
					List[i] = new HeaderString(Name, Data);
					return;
				}
			}
			List.Add(new HeaderString(Name, Data));
		}
	}
}
