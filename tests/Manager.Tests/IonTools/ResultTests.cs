/*
 * Checks the Result, Error and Warning types that carry failures and their metadata to callers.
 * SaveProject builds a failed Result<FileInfo> whose single error holds operation and file
 * metadata and a cause wrapping an exception. The tests then look up errors and warnings by type,
 * by predicate and by status.
 */
using System;
using System.IO;
using System.Linq;
using Ion.Tools.Results;
using Xunit;

namespace Manager.Tests.IonTools
{
    public class ResultTests
    {
        private static Result<FileInfo> SaveProject(Exception cause)
        {
            // The cause is an Error built from the exception with status -1. CausedBy places it in
            // the outer error's Reasons.
            return Result.Fail(new Error.FileSaveLocalFailed()
                .WithMetadata("operation", "DownloadProject")
                .WithMetadata("file", "hall.solrerel")
                .CausedBy(new Error(cause, -1)));
        }

        [Fact]
        public void FailedResultCarriesErrorAndMetadataToCaller()
        {
            var result = SaveProject(new IOException("disk full"));

            Assert.True(result.IsFailed);
            var error = Assert.IsType<Error.FileSaveLocalFailed>(Assert.Single(result.Errors));
            Assert.Equal("FileSaveLocalFailed", error.MessageCode);
            Assert.Equal("DownloadProject", error.Metadata["operation"]);
            var cause = Assert.IsType<Error>(Assert.Single(error.Reasons));
            Assert.Equal("disk full", cause.Message);
            Assert.Equal(-1, cause.Status);
            // The predicate is met by the cause, which wraps the IOException.
            Assert.True(result.HasError<Error>(e => e.Exception is IOException));
            // Reading Value from a failed result throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => result.Value);
        }

        [Fact]
        public void ErrorKindIsFoundDeepInCauseChain()
        {
            var result = Result.Fail("Download failed")
                .WithReasons(Result.Fail(new Error.DownloadFailed().CausedBy(new Error.TokenError())).Reasons);

            Assert.True(result.HasError<Error.TokenError>());
            Assert.False(result.HasError<Error.UploadFailed>());
            // Errors lists only the top level: the plain message, then DownloadFailed, which has
            // no message.
            Assert.Equal(new[] { "Download failed", null }, result.Errors.Select(e => e.Message));
        }

        [Fact]
        public void WarningsKeepResultSuccessful()
        {
            var result = new Result<string>().WithValue("cached.solrerel")
                .WithReason(new Warning.PendingUploadToCloud())
                .WithReason(new Warning(0).WithMetadata("context", "TranslatingMeasurement"));

            // Warnings are reasons but not errors, so the result stays successful and Errors stays
            // empty.
            Assert.True(result.IsSuccess);
            Assert.True(result.WasSuccessful());
            Assert.Equal("cached.solrerel", result.Value);
            Assert.True(result.HasWarning<Warning.PendingUploadToCloud>());
            Assert.True(result.HasWarning(w => Equals(w.Metadata.FirstOrDefault().Value, "TranslatingMeasurement")));
            Assert.Empty(result.Errors);
        }

        [Theory]
        [InlineData(-401, null)]
        [InlineData(-402, "Quota exceeded")]
        public void StatusOfFailureReachesCaller(int status, string message)
        {
            // Without a message, the failure carries only its status, and the first error's
            // Message is null.
            Result<bool> result = message == null ? Result.Fail(status) : Result.Fail(message, status);

            Assert.True(result.IsFailed);
            Assert.True(result.HasError(e => e.Status == status));
            Assert.Equal(message, result.Errors.First().Message);
        }

        [Fact]
        public void OkIfFailsOnlyWhenConditionIsFalse()
        {
            Assert.True(Result.OkIf(true, "no PV module").IsSuccess);
            Assert.Equal("no PV module", Result.OkIf(false, "no PV module").Errors.Single().Message);
        }
    }
}
