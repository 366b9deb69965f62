namespace Belsaro
{
    /// <summary>
    /// Positional request parameters: GameService sends each public property as the form field of its name.
    /// </summary>
    public class RequestParams<T1, T2, T3>
    {
        public T1 param1 { get; private set; }
        public T2 param2 { get; private set; }
        public T3 param3 { get; private set; }

        public RequestParams(T1 p1, T2 p2, T3 p3)
        {
            param1 = p1;
            param2 = p2;
            param3 = p3;
        }
    }
}
