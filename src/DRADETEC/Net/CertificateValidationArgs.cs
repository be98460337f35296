/*
 * Passes a server certificate, its chain and the policy errors to an event handler, together with
 * a writable Cancel flag.
 */
namespace DRADETEC.Net
{
    using System;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;

    public class CertificateValidationArgs : EventArgs
    {
        public bool Cancel;
        public readonly X509Certificate Certificate;
        public readonly X509Chain Chain;
        public readonly SslPolicyErrors SslPolicyErrors;

        internal CertificateValidationArgs(X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Cancel starts true, so the certificate counts as cancelled unless a handler sets
            // Cancel to false.
            this.Cancel = true;
            this.Certificate = certificate;
            this.Chain = chain;
            this.SslPolicyErrors = sslPolicyErrors;
        }
    }
}
