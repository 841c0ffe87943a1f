
/*
 * Declares an internal Response class that has only an empty constructor.
 */
namespace Common.src.Http
{
    class Response
    {

        public Response()
        {

        }

    }
}
