/*
 * Defines the exception thrown when formula evaluation fails. The tokenizer constructors put the
 * tokenizer's line and offset in front of the message, and every constructor ends in the
 * message-plus-inner-exception one.
 */
using System;

namespace Torritix.Toad.SmartGrid.Evaluator {
    /// <summary>
    /// Represents errors that occur while evaluating a formula
    /// </summary>
    [Serializable]
    public sealed class EvaluationException : Exception {
        /// <summary>
        /// Format: line ':' offset ':' message 
        /// </summary>
        /// <param name="tokenizer"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        private static string FormatTokenizer(ITokenizer tokenizer, string message) {
            // The pattern takes line, offset and message in that order, which gives the
            // "line:offset: message" shape described above.
            return Global.GetString(typeof(EvaluationException), "{0}:{1}: {2}", tokenizer.Line, tokenizer.Offset, message);
        }
        public EvaluationException(ITokenizer tokenizer, string message)
            : this(FormatTokenizer(tokenizer, message), null) {
        }
        /// <summary>
        /// Keeps the caught exception as InnerException and reuses its Message in the prefixed
        /// text.
        /// </summary>
        public EvaluationException(ITokenizer tokenizer, Exception exception)
            : this(FormatTokenizer(tokenizer, exception.Message), exception) {
        }
        public EvaluationException(string message)
            : this(message, null) {
        }
        public EvaluationException(string message, Exception innerException)
            : base(message, innerException) {
        }
    }
}
