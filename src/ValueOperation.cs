//数据运算--

public class ValueOperation
{
	public enum Operation
	{
		NoLess,
		Less,
		Greater,
		Equal,
		NotEqual,
		NoGreater,
		And,
		Or,
		AndReverse,
	};

	//比较操作--
	public static bool Cmp (Operation op , double left ,double right )
	{
		// The six comparisons use the doubles directly, while And, Or and AndReverse truncate both
		// sides to int and test bits.
		switch (op) {
		case Operation.NoLess:
			return left >= right;
		case Operation.Less:
			return left < right;
		case Operation.Greater:
			return left > right;
		case Operation.Equal:
			return left == right ;
		case Operation.NotEqual:
			return left != right;
		case Operation.NoGreater:
			return left <= right;
		// True when any bit is shared. For example, 6 & 3 = 2 gives true, while 4 & 3 = 0 gives
		// false.
		case Operation.And:
			if ( ((int)left & (int)right) == 0 ) { return false;}
			return true;
		// False only when both values truncate to zero.
		case Operation.Or:
			if ( ((int)left | (int)right) == 0 ) { return false;}
			return true;
		// The negation of And: true exactly when no bit is shared.
		case Operation.AndReverse:
			if ( ((int)left & (int)right) == 0 ) { return true;}
			return false;
		default:
			return false;
		}


	}

	}
