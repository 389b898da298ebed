/*
 * Keeps a list of label/value text pairs in insertion order. TextComment requires both strings
 * non-null at construction, though its setters accept any value. TextComments stores them in an
 * ArrayList and supplies a pattern-based enumerator so foreach works over it.
 */
using System;
using System.Collections;

namespace VALVOBEX.QuickView
{
	public class TextComment 
	{
		public TextComment(string textcommentLabel, string textcommentValue)
		{
			if (textcommentLabel == null || textcommentValue == null)
			{
				throw new System.ArgumentNullException();
			}

			this.textcommentLabel = textcommentLabel;
			this.textcommentValue = textcommentValue;
		}

		private string textcommentLabel;
		public string TextcommentLabel
		{
			get{return textcommentLabel;}
			set{textcommentLabel = value;}
		}

		private string textcommentValue;
		public string TextcommentValue
		{
			get{return textcommentValue;}
			set{textcommentValue = value;}
		}
	}


	public class TextComments
	{
		private ArrayList textComments;
		public TextComments()
		{
			textComments = new ArrayList();
		}

		public int Count
		{
			get {return textComments.Count;}
		}

		/// <summary>
		/// Each call returns a new enumerator over the live list, so items added during iteration
		/// are seen by later MoveNext calls.
		/// </summary>
		public TextCommentsEnumerator GetEnumerator()
		{
			return new TextCommentsEnumerator(this);
		}
		
		public class TextCommentsEnumerator
		{
			private int index;
			private TextComments textComments;

			public TextCommentsEnumerator(TextComments textComments)
			{
				if (textComments == null)
				{
					throw new System.ArgumentNullException();
				}
				this.textComments = textComments;
				index = -1;
			}

			public bool MoveNext()
			{
				index++;
				// The index starts at -1, so reading Current before the first MoveNext or after it
				// returns false hits an out-of-range ArrayList index.
				return index < textComments.textComments.Count;
			}

			public TextComment Current
			{
				get {return (TextComment)(textComments.textComments[index]);}
			}
		}

		public void AddTextComment(TextComment textComment)
		{
			if (textComment == null)
			{
				throw new System.ArgumentNullException();
			}

			// Duplicates are kept; nothing checks for an existing label.
			textComments.Add(textComment);
		}
		 
		public void Clear()
		{
			textComments.Clear();
		}
	}
}
