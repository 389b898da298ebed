/*
 * Maps integer keys to string values through the hashtable behind DictionaryBase, giving callers a
 * typed indexer, Add, Contains and Remove instead of untyped object access.
 */
using System;
using System.Collections;

namespace VALVOBEX.QuickView
{
	public class ExifDictionary : DictionaryBase 
	{
		public string this[int key] 
		{
			get  
			{
				return((string)Dictionary[key]);
			}
			set  
			{
				Dictionary[key] = value;
			}
		}

		public ICollection Keys 
		{
			get 
			{
				return(Dictionary.Keys);
			}
		}
		
		public ICollection Values 
		{
			get 
			{
				return(Dictionary.Values);
			}
		}

		/// <summary>
		/// Add throws when the key is already present, while the indexer setter replaces the
		/// existing value.
		/// </summary>
		public void Add(int key, string value) 
		{
			Dictionary.Add(key, value);
		}

		public bool Contains(int key) 
		{
			return(Dictionary.Contains(key));
		}

		public void Remove(int key) 
		{
			Dictionary.Remove(key);
		}
	}

}
