// Stands in for the Invoice Cloud platform: a request the platform refuses, answered Success = false with the message.
using System;

namespace Stubs.InvoiceCloud
{
    public class Refusal : Exception
    {
        public Refusal(string message) : base(message)
        {
        }
    }
}
