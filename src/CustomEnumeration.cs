using System;
using System.Collections;

public class CustomEnumeration
{
	//override enumerator class
	public class ObjectEnumerable : IEnumerable
	{
		//intialising as object type array
		object[] array;

		//create new array
		public ObjectEnumerable(object[] points)
		{
			//new array with the size of the input point array (from the SplineLogic Script)
			array = new object[points.Length];

			//loop through
			for (int i = 0; i < array.Length; i++)
			{
				//set array points = given points
				array[i] = points[i];
			}
		}

		//gives access to GetEnumerator
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		//returns an object enumerator
		public ObjectEnumerator GetEnumerator()
		{
			return new ObjectEnumerator(array);
		}
	}

	//override ienumerator
	//represnets a class that supports traversing an enumerable series
	public class ObjectEnumerator : IEnumerator
	{
		//public array
		public object[] Array;

		//setting the posistion in the objectEnumerator to -1
		int position = -1;
		
		//the ObjectEnumerator constructor accepts an array
		public ObjectEnumerator(object[] array)
		{
			//the enumerator's Array is set to that array
			Array = array;
		}
		//get the current member
		public object Current
		{
			get
			{
				//returns the requisite member of the Array
				try
				{
					return Array[position];
				}
				//else throw an invalid operation
				catch (IndexOutOfRangeException)
				{
					throw new InvalidOperationException();
				}
			}
		}

		//move on to next member
		public bool MoveNext()
		{
			//increment the position counter
			position++;
			//ensure not out of range
			return (position < Array.Length);
		}

		//resetting to basee
		public void Reset() { position = -1; }

		object IEnumerator.Current
		{
			get { return Current; }
		}
	}
}
