using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CydeTec.EmailWrapper;

namespace CydeTec.IO.FilteredStreams
{
	/// <summary>
	/// Exposes the email's date, sender, subject, body and attachments, in that order, as one
	/// concatenated ASCII byte sequence with no separators.
	/// </summary>
	internal class EmailFilteredStream : FilteredStream
    {
        private readonly EmailMessageWrapper _messageWrapper;
        private Stream _currentElement;
        private bool _noMoreEntries;
        private readonly List<string> _relevantEmailElements = new List<string>();
        private int _currentElementIndex = -1;

        public EmailFilteredStream(Stream stream, bool takeStreamOwnership, int fileTypeId) : base(stream, takeStreamOwnership)
        {
            _messageWrapper = new EmailMessageWrapper(stream, fileTypeId);
            // The order of the steps below fixes the order of the bytes, so changing it changes
            // every fingerprint.
            PopulateEmailElements();
        }

        /// <summary>
        ///  Creates and populates a list of Streams for each email element that will be searched
        /// </summary>
        private void PopulateEmailElements()
        {
            PopulateNormalizedSentDate();
            PopulateNormalizedSender();
            PopulateNormalizedSubject();
            PopulateNormalizedBody();
            PopulateNormalizedAttachments();
        }

	    private void PopulateNormalizedSentDate()
	    {
		    var sentDate = _messageWrapper.DateSent;
			if (sentDate != null)
			    _relevantEmailElements.Add(sentDate.Value.ToUniversalTime().ToString("O"));
	    }

	    private void PopulateNormalizedSender()
        {
		    var sender = _messageWrapper.Sender;
            if (sender != null)
                _relevantEmailElements.Add(sender);
        }

        private void PopulateNormalizedSubject()
        {
            // Added even when empty; a missing (null) subject is taken as empty.
            var subject = NormalizeSubject(_messageWrapper.Subject);
            _relevantEmailElements.Add(subject);
        }

        private string NormalizeSubject(string originalSubject)
        {
            // Lowercases before the reply and forward prefixes are stripped, so "RE: Hi" and "Fw:
            // hi" both become "hi". The prefixes are removed anywhere in the text, not only at the
            // start.
            return  (originalSubject ?? string.Empty).ToLower()
                                    .Replace("re:", "")
                                    .Replace("fw:", "")
                                    .Replace("fwd:", "")
                                    .TrimStart(' ');
        }


        private void PopulateNormalizedBody()
        {
	        var body = _messageWrapper.Body;
            if (!string.IsNullOrEmpty(body))
            {
                var normalizedBody = NormalizeEmailBodyText(body);
                _relevantEmailElements.Add(normalizedBody);
            }
        }

	    private static string NormalizeEmailBodyText(string originalBody)
	    {
		    // Line breaks and control whitespace are removed and typographic punctuation is mapped
		    // to ASCII, so the same text formatted differently gives the same bytes.
		    return originalBody.Replace("\r", string.Empty)
			    .Replace("\n", string.Empty)
			    .Replace("\t", string.Empty)
			    .Replace("\v", string.Empty)
			    .Replace("\b", string.Empty)
			    .Replace("\f", string.Empty)
			    .Replace('’', '\'')
			    .Replace('–', '-')
			    .Replace('—', '-')
			    .Replace('‘', '\'')
			    .Replace('”', '"')
			    .Replace('“', '"')
			    .Replace('•', '*')
			    .Replace('·', '*')
			    .Replace(" ", string.Empty);
	    }

        private void PopulateNormalizedAttachments()
        {
            var attachmentContents = _messageWrapper.AttachmentContents;
            if (attachmentContents != null)
            {
                var attachments = attachmentContents.ToList();

                foreach (var attachment in attachments)
                {
                    // As Base64 text, so every byte of the attachment survives the ASCII encoding.
                    _relevantEmailElements.Add(Convert.ToBase64String(attachment));
                }
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (_noMoreEntries)
                return 0;

	        if (_currentElement == null)
	        {
		        _currentElement = GetNextContentEntry();
	        }

	        if (_currentElement == null)
	        {
				_noMoreEntries = true;
				return 0;
	        }

	        // Whenever a while loop is in the method (especially in combination with ref variables), I don't know how to pass unit tests.
	        //  I really don't like creating a new buffer in here like that, but it seems to be what does the trick.
	        var newBuffer = new byte[count];

	        var resultBytes = new List<byte>(count);
	        var numberOfBytesToTake = count;

	        do
	        {
				var numberOfBytesRead = _currentElement.Read(newBuffer, 0, numberOfBytesToTake);
				resultBytes.AddRange(newBuffer.Take(numberOfBytesRead));
				numberOfBytesToTake = numberOfBytesToTake - numberOfBytesRead;

				//There are some cases where a shorter stream might not return in the same call
				if (numberOfBytesToTake > 0 && numberOfBytesRead == 0)  //If the stream has returned some text, we read as much as we could from it before getting the next one.
				{
					_currentElement = GetNextContentEntry();
				}

		        if (_currentElement == null)
		        {
			        _noMoreEntries = true;
			        break;
		        }
	        } while (numberOfBytesToTake > 0);

			// May return fewer than count bytes at the end of the data; the next call then returns
			// 0.
			resultBytes.CopyTo(buffer, offset);

			return resultBytes.Count;
        }

        /// <summary>
        /// Retrieves the stream for the next element of the filtered email being iterrogated.
        /// </summary>
        public Stream GetNextContentEntry()
        {
            // The index starts at -1 and only ever increases, so each element is returned once;
            // afterwards the result is always null.
            if (_currentElementIndex == _relevantEmailElements.Count - 1)
            {
                return null;
            }

            var emailElementString = _relevantEmailElements[++_currentElementIndex];
            // ASCII encoding turns any non-ASCII character into '?', which is why the body
            // normalisation maps curly quotes and dashes beforehand.
            return new MemoryStream(Encoding.ASCII.GetBytes(emailElementString));
        }

	    protected override void Dispose(bool disposing)
	    {
			if(disposing)
				_messageWrapper?.Dispose();

            base.Dispose(disposing);
            GC.SuppressFinalize(this);
	    }

	    ~EmailFilteredStream()
	    {
		    Dispose(true);
	    }
    }
}
