/*
 * Groups the web request, the two streams and the byte buffer of one web read into a single
 * object.
 */
using System.Net;
using System.IO;

namespace TransferUI.Controls
{
    public class WebReadState
    {
        public WebRequest webRequest;
        public MemoryStream memoryStream;
        public Stream readStream;
        public byte[] buffer;
    }
}
