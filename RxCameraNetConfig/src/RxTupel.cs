/*
 * A pair of one setting: the value last read (currValue) and the value to be written (newValue).
 */
class RxTupel<T>
{
    public T currValue;
    public T newValue;
}
