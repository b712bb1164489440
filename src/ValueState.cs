/// <summary>
/// Wraps a bool or int with a flag that records when an assigned value differs from the stored one.
/// value and isChange are private, so from outside only the implicit conversion to the plain type
/// is reachable. IntValue's isChange clears the flag as it is read, so each change is reported
/// once, whereas BoolValue's leaves the flag set.
/// </summary>
public class ValueState
{
    public class BoolValue
    {
        private bool _change;
        private bool _var;

        private bool isChange
        {
            get
            {
                return _change;
            }
        }

        private bool value
        {
            get
            {
                return _var;
            }
            set
            {
                // Assigning the same value leaves the flag as it was; only a real change sets it.
                if (_var != value)
                {
                    _change = true;
                }
                _var = value;
            }
        }

        public static implicit operator bool(BoolValue d)
        {
            return d._var;
        }
    }

    public class IntValue
    {
        private bool _change;
        private int _var;

        private bool isChange
        {
            get
            {
                // Example: setting 3 and then 5 sets the flag. The next read returns true and the
                // one after returns false, until the value changes again.
                if (_change)
                {
                    _change = false;
                    return true;
                }
                return false;
            }
        }


        private int value
        {
            get
            {
                return _var;
            }
            set
            {
                if (_var != value)
                {
                    _change = true;
                }
                _var = value;
            }
        }
        public static implicit operator int(IntValue d)
        {
            return d.value;
        }


    }
}
