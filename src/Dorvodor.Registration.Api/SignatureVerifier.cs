/*
 * Checks a file's Authenticode signature through the Windows WinVerifyTrust API, then accepts it
 * only when each signer's certificate has a last subject name part equal to one of two expected
 * texts. IsFileSigned does the whole job in one call: it builds the trust data, verifies, walks up
 * to ten signers, and always closes the trust state and frees its memory in a finally block.
 * OpenSignedFile and ReleaseSignedFile split the same work in two: the first builds and returns
 * the trust data block, and the second verifies it, checks the signers, closes the state and frees
 * the blocks. The rest is interop declarations and structs laid out for the native calls.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

internal static partial class SignatureVerifier
{
    /// <summary>
    /// Returns 0 when the signature verifies under the given action; with StateAction set to
    /// VERIFY, it keeps a state handle open until a later call with StateAction set to CLOSE.
    /// </summary>
    [DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust")]
    private static extern Int32 WinVerifyTrust(
                                  IntPtr hWind,
                                  IntPtr pgActionID, 
                                  IntPtr pWVTData);

    /// <summary>
    /// Turns the state handle that a verify call left behind into provider data holding the
    /// signers.
    /// </summary>
    [DllImport("wintrust.dll", EntryPoint = "WTHelperProvDataFromStateData")]
    private static extern IntPtr WTHelperProvDataFromStateData(IntPtr hStateData);

    /// <summary>
    /// Returns the signer record at idxSigner, or zero when there is none; the signer loops below
    /// rely on that zero to stop.
    /// </summary>
    [DllImport("wintrust.dll", EntryPoint = "WTHelperGetProvSignerFromChain")]
    static extern IntPtr WTHelperGetProvSignerFromChain(IntPtr pProvData, int idxSigner, bool fCounterSigner, int idxCounterSigner);

    /// <summary>
    /// Returns the provider certificate at idxCert in a signer's chain.
    /// </summary>
    [DllImport("wintrust.dll", EntryPoint = "WTHelperGetProvCertFromChain")]
    static extern IntPtr WTHelperGetProvCertFromChain(IntPtr pSgnr, int idxCert);

    [DllImport("kernel32.dll", EntryPoint = "GetModuleHandle", CharSet = CharSet.Unicode)]
    static extern IntPtr GetModuleHandle(string moduleName);

    [DllImport("kernel32.dll", EntryPoint = "GetModuleFileName", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern uint GetModuleFileName([In] IntPtr hModule, [Out] System.Text.StringBuilder lpFilename, [In][MarshalAs(UnmanagedType.U4)] int nSize);

    /// <summary>
    /// Values of the WinTrust constants with these names: no UI, no revocation checking, a file as
    /// the subject, and the verify and close state actions.
    /// </summary>
    private const int WTD_UI_NONE = 2;
    private const int WTD_REVOKE_NONE = 0;
    private const int WTD_CHOICE_FILE = 1;
    private const int WTD_STATEACTION_VERIFY = 1;
    private const int WTD_STATEACTION_CLOSE = 2;
    /// <summary>
    /// A provider flag, stored in ChainFlags, which sits where WINTRUST_DATA has dwProvFlags.
    /// </summary>
    private const int WTD_REVOCATION_CHECK_CHAIN_EXCLUDE_ROOT = 0x80;

    // Trusted subject names, compared with the last part of a signing certificate's subject
    private const string authenticodeRoot = " O=Dorvodor";
    private const string dorvodorSoftwareSigner = " CN=Dorvodor Software";

    /// <summary>
    /// Laid out field by field like the Windows WINTRUST_DATA structure; the names here are local,
    /// so the order of the fields, not their names, decides what the native side reads. Size must
    /// equal the marshalled size of this struct.
    /// </summary>
    private struct TrustData
    {
        internal int Size;
        internal IntPtr ActionId;
        internal IntPtr StateData;
        internal int UiChoice;
        internal int RevocationChecks;
        internal int UnionChoice;
        internal IntPtr FileInfo;
        internal int StateAction;
        internal IntPtr StateHandle;
        internal IntPtr UIContext;
        internal int ChainFlags;
        internal int ContextFlags;
        internal IntPtr ReservedPointer;
    }

    private struct ProviderCertificateInfo
    {
        internal int ByteCount;
        internal int Flags;
        internal int IndexSigner;
        internal int IndexCounterSigner;
        internal int Count;
        internal IntPtr Handle;
    }

    /// <summary>
    /// Laid out like WINTRUST_FILE_INFO: the size, a pointer to the path, then two handles, which
    /// the callers here leave zero.
    /// </summary>
    private struct TrustFileInfo
    {
        internal int Size;
        internal IntPtr FilePath;
        internal IntPtr SignerHandle;
        internal IntPtr CertHandle;
    }

    private struct SignatureDetails
    {
        internal int Size;
        internal IntPtr SubjectHandle;
        internal bool IsCounterSigned;
        internal IntPtr StoreHandle;
        internal IntPtr MessageHandle;
        internal IntPtr CertContextHandle;
        internal int ContentType;
        internal int FormatType;
        internal int EncodingType;
        internal IntPtr SignerInfoHandle;
        internal int SignerIndex;
        internal IntPtr ChainContextHandle;
        internal int ChainIndex;
        internal IntPtr RootHandle;
        internal int RootIndex;
        internal IntPtr TrustHandle;
        internal int TrustIndex;
        internal IntPtr PolicyHandle;
        internal int PolicyIndex;
        internal IntPtr ExtraHandle;
        internal int ExtraIndex;
        internal IntPtr AuxHandle;
        internal IntPtr AuxHandleSecond;
        internal bool HasTimestamp;
        internal System.Runtime.InteropServices.ComTypes.FILETIME SigningTime;
        internal IntPtr TimestampHandle;
        internal int TimestampIndex;
        internal int TimestampFlags;
        internal IntPtr TimestampChainHandle;
        internal int TimestampChainIndex;
        internal int TimestampStatus;
    }

    private struct CertificateTimeInfo
    {
        internal int Size;
        internal System.Runtime.InteropServices.ComTypes.FILETIME CreationTime;
        internal int Flags;
        internal IntPtr FileHandle;
        internal int Version;
        internal IntPtr MapHandle;
        internal int Offset;
        internal int Length;
        internal IntPtr ViewHandle;
        internal IntPtr ViewSize;
    }

    /// <summary>
    /// Laid out like the provider certificate record; only Handle, the second field, is read, and
    /// it is passed to X509Certificate2 as a certificate context.
    /// </summary>
    private struct ProviderCertificate
    {
        internal int Size;
        internal IntPtr Handle;
        internal bool IsReadOnly;
        internal bool IsHidden;
        internal bool IsSystem;
        internal bool IsCompressed;
        internal int Attributes;
        internal int FileSize;
        internal int Alignment;
        internal IntPtr ModuleHandle;
        internal bool IsSigned;
        internal IntPtr SecurityHandle;
        internal int TokenCount;
        internal bool IsValid;
        internal IntPtr ExtraHandle;
    }

    private struct ChainLink
    {
        internal IntPtr Handle;
        internal ChainEntry Entry;
    }

    private struct ProviderChainData
    {
        internal int Count;
        internal ChainEntry First;
        internal ChainEntry Second;
        internal ChainLink Left;
        internal ChainLink Right;
        internal ChainEntry Parent;
        internal CertificateEntry Head;
        internal CertificateEntry Tail;
    }

    private struct ChainEntry
    {
        internal int Index;
        internal IntPtr Handle;
    }

    private struct CertificateEntry
    {
        internal int Index;
        internal IntPtr Handle;
    }

    internal static IntPtr OpenSignedFile(String signedFileName)
    {
        // ---- Prepare the trust state data ----
        var trustData = new TrustData
        {
            Size = Marshal.SizeOf(typeof(TrustData)),
            ActionId = IntPtr.Zero,
            UiChoice = WTD_UI_NONE,
            RevocationChecks = WTD_REVOKE_NONE,
            UnionChoice = WTD_CHOICE_FILE,
            StateAction = WTD_STATEACTION_VERIFY,
            ChainFlags = WTD_REVOCATION_CHECK_CHAIN_EXCLUDE_ROOT
        };

        // Wintrust needs a FILE_INFO...
        var fi = new TrustFileInfo
        {
            FilePath = Marshal.StringToCoTaskMemUni(signedFileName),
            Size = Marshal.SizeOf(typeof(TrustFileInfo)),
            SignerHandle = IntPtr.Zero,
            CertHandle = IntPtr.Zero
        };

        // ... so allocate memory for it and set the trust data to point to it
        trustData.FileInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TrustFileInfo)));
        if (trustData.FileInfo != IntPtr.Zero)
        {
            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure to free.
            Marshal.StructureToPtr(fi, trustData.FileInfo, false);
        }
            // The trust data goes to unmanaged memory too, because WinVerifyTrust takes a pointer
            // and writes its state handle back into that block; ReleaseSignedFile takes such a
            // block as its handle.
            var trustDataIntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(trustData));
            Marshal.StructureToPtr(trustData, trustDataIntPtr, false);


            return trustDataIntPtr;
    }

    /// <summary>
    /// Verifies a block built by OpenSignedFile, applies the same signer check as IsFileSigned,
    /// then closes the trust state and frees the memory. It returns true only when the verification
    /// succeeded and every signer found passed.
    /// </summary>
    internal static bool ReleaseSignedFile(IntPtr handle)
    {
        bool verdict = false;
        IntPtr actionID = IntPtr.Zero;

        // A Guid takes 16 bytes when StructureToPtr writes it.
        const int GUID_SIZE = 16;

        actionID = System.Runtime.InteropServices.Marshal.AllocHGlobal(GUID_SIZE);
        // The action identifier that both WinVerifyTrust calls in this method use, the verify call
        // and the close call.
        Guid wintrust_action_generic_verify_v2 = new Guid("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");

        Marshal.StructureToPtr(wintrust_action_generic_verify_v2, actionID, false);

        // Starts zeroed, so if WinVerifyTrust throws before the copy-back, the close in finally
        // runs with a zero state handle and frees no file info block.
        TrustData trustDataWithBackupInPlace = new TrustData();
        // ---- Wintrust map signature verification ----
        try
        {
            // verify that it was signed by something we recognize
            Int32 result = WinVerifyTrust(IntPtr.Zero, actionID, handle);

            // Get the trust data returned by previous call into an object we can actually use
            trustDataWithBackupInPlace = (TrustData)Marshal.PtrToStructure(handle, typeof(TrustData));

            // WinVerifyTrust returns zero on success; any other code leaves verdict false.
            if (result == 0)
            {
                // The verify call filled StateHandle because StateAction was VERIFY; it leads to
                // the provider data holding the signer chain.
                IntPtr pCryptProvData = WTHelperProvDataFromStateData(trustDataWithBackupInPlace.StateHandle);
                if(pCryptProvData == IntPtr.Zero)
                {
                    verdict = false;
                }
                else
                {
                    // count is the signer index, from 0 up to 9.
                    int count = 0;
                    do
                    {
                        // Asks for primary signers only: fCounterSigner is false, so the
                        // counter-signer index 0 plays no part.
                        IntPtr pSigner = WTHelperGetProvSignerFromChain(pCryptProvData, count, false, 0);
                        if (pSigner == IntPtr.Zero)
                        {
                            // A missing signer ends the walk. At count 0 there was no signer at
                            // all, so the result is false. At count 1 or more, every earlier
                            // signer passed, since a failing one breaks out below, so the result
                            // is true.
                            verdict = count > 0;
                            break;
                        }

                        // For signers 0 and 1 only certificate 0 is read, and for signer 2
                        // certificates 0 and 1. Only certificate 0, the signer's own, decides the
                        // verdict.
                        for (int i = 0; i < (count > 0 ? count : 1); i++)
                        {
                            IntPtr pCertPtr = WTHelperGetProvCertFromChain(pSigner, i);
                            // Copies the native provider certificate record so its certificate
                            // context can be read from Handle.
                            ProviderCertificate ppCert = (ProviderCertificate)Marshal.PtrToStructure(pCertPtr, typeof(ProviderCertificate));
                            if (ppCert.Handle != IntPtr.Zero)
                            {
                                X509Certificate2 cert = new X509Certificate2(ppCert.Handle);

                                if (i == 0)
                                {
                                    // The last relative distinguished name in the default
                                    // enumeration order; null when the subject has none.
                                    X500RelativeDistinguishedName subject = cert.SubjectName.EnumerateRelativeDistinguishedNames().LastOrDefault();
                                    // Builds text shaped like the trusted constants: a leading
                                    // space, the attribute's friendly name, "=" and the value, for
                                    // example " CN=Dorvodor Software". A multi-valued last part
                                    // gives null, which matches neither constant.
                                    string subjectRoot = subject == null || subject.HasMultipleElements ? null : " " + subject.GetSingleElementType().FriendlyName + "=" + subject.GetSingleElementValue();
                                    // An exact, case-sensitive comparison with the two trusted
                                    // texts; for example " cn=Dorvodor Software" matches neither.
                                    string subjectTrusted = new[] { authenticodeRoot, dorvodorSoftwareSigner }.FirstOrDefault(s => s == subjectRoot);

                                    verdict = subjectTrusted != null;
                                }
                            }
                        }

                        // The first signer that fails stops the walk with verdict false. If ten
                        // signers all pass, the loop ends on its count with verdict true.
                        if (!verdict)
                            break;
                    } while (++count < 10);
                }
            }
            else
                verdict = false;
        }
        catch { }
        finally
        {
            // Reuses the trust data that the verify call returned, with its StateHandle, now set
            // to CLOSE so that WinVerifyTrust releases the state it opened.
            trustDataWithBackupInPlace.RevocationChecks = WTD_REVOKE_NONE;
            trustDataWithBackupInPlace.UnionChoice = WTD_CHOICE_FILE;
            trustDataWithBackupInPlace.StateAction = WTD_STATEACTION_CLOSE;
            // The close request goes into a new block, which is freed below.
            var trustDataIntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(trustDataWithBackupInPlace));
            Marshal.StructureToPtr(trustDataWithBackupInPlace, trustDataIntPtr, false);

            // Release the context
            WinVerifyTrust(IntPtr.Zero, actionID, trustDataIntPtr);

            // And free the memory
            if(trustDataWithBackupInPlace.FileInfo != IntPtr.Zero)
            {
                // Frees the file info block whose pointer came back in the verified trust data.
                Marshal.FreeHGlobal(trustDataWithBackupInPlace.FileInfo);
            }
            Marshal.FreeHGlobal(actionID);
            Marshal.FreeHGlobal(trustDataIntPtr);
        }

        // The empty catch keeps any exception from reaching the caller, so verdict is whatever the
        // try had set when the exception was thrown, or false if nothing had been set.
        return verdict;
    }

    /// <summary>
    /// Opens, verifies and closes the trust state for one path in a single call, with the same
    /// signer walk and subject check as ReleaseSignedFile. Unlike ReleaseSignedFile, it does not
    /// catch exceptions: they reach the caller after the finally block has run.
    /// </summary>
    internal static bool IsFileSigned(string signedFilePath)
    {
        var verdict = false;
        IntPtr actionID = IntPtr.Zero;

        const int GUID_SIZE = 16;

        var trustDataIntPtr = IntPtr.Zero;

        // Stays zeroed until the verify call returns; the finally block builds the close request
        // from it.
        TrustData trustDataWithBackupInPlace = new TrustData();
        try
        {
            actionID = Marshal.AllocHGlobal(GUID_SIZE);
            Guid wintrust_action_generic_verify_v2 = new Guid("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");

            Marshal.StructureToPtr(wintrust_action_generic_verify_v2, actionID, false);

            var fi = new TrustFileInfo
            {
                FilePath = Marshal.StringToCoTaskMemUni(signedFilePath),
                Size = Marshal.SizeOf(typeof(TrustFileInfo)),
                SignerHandle = IntPtr.Zero,
                CertHandle = IntPtr.Zero
            };

            // ---- Prepare the trust state data ----
            TrustData trustData = new TrustData
            {
                Size = Marshal.SizeOf(typeof(TrustData)),
                ActionId = IntPtr.Zero,
                UiChoice = WTD_UI_NONE,
                RevocationChecks = WTD_REVOKE_NONE,
                UnionChoice = WTD_CHOICE_FILE,
                StateAction = WTD_STATEACTION_VERIFY,
                ChainFlags = WTD_REVOCATION_CHECK_CHAIN_EXCLUDE_ROOT
            };

            // The file info and the trust data both go to unmanaged memory, and the trust data
            // points at the file info block.
            trustData.FileInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TrustFileInfo)));
            Marshal.StructureToPtr(fi, trustData.FileInfo, false);

            // Allocate memory for the trust data structure
            trustDataIntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(trustData));
            Marshal.StructureToPtr(trustData, trustDataIntPtr, false);

            // ---- Wintrust map signature verification ----
            // verify that it was signed by something we recognize
            Int32 result = WinVerifyTrust(IntPtr.Zero, actionID, trustDataIntPtr);

            // Get the trust data returned by previous call into an object we can actually use
            trustDataWithBackupInPlace = (TrustData)Marshal.PtrToStructure(trustDataIntPtr, typeof(TrustData));

            // The same signer walk as in ReleaseSignedFile; the worked cases there apply here
            // unchanged.
            if (result == 0)
            {
                IntPtr pCryptProvData = WTHelperProvDataFromStateData(trustDataWithBackupInPlace.StateHandle);
                if (pCryptProvData == IntPtr.Zero)
                {
                    verdict = false;
                }
                else
                {
                    int count = 0;
                    do
                    {
                        IntPtr pSigner = WTHelperGetProvSignerFromChain(pCryptProvData, count, false, 0);
                        if (pSigner == IntPtr.Zero)
                        {
                            verdict = count > 0;
                            break;
                        }

                        for (int i = 0; i < (count > 0 ? count : 1); i++)
                        {
                            IntPtr pCertPtr = WTHelperGetProvCertFromChain(pSigner, i);
                            ProviderCertificate ppCert = (ProviderCertificate)Marshal.PtrToStructure(pCertPtr, typeof(ProviderCertificate));
                            if (ppCert.Handle != IntPtr.Zero)
                            {
                                X509Certificate2 cert = new X509Certificate2(ppCert.Handle);

                                if (i == 0)
                                {
                                    X500RelativeDistinguishedName subject = cert.SubjectName.EnumerateRelativeDistinguishedNames().LastOrDefault();
                                    String subjectRoot = subject == null || subject.HasMultipleElements ? null : " " + subject.GetSingleElementType().FriendlyName + "=" + subject.GetSingleElementValue();
                                    // The operands are swapped compared with ReleaseSignedFile,
                                    // but string equality is symmetric, so the result is the same.
                                    string subjectTrusted = new[] { authenticodeRoot, dorvodorSoftwareSigner }.FirstOrDefault(se => subjectRoot == se);

                                    verdict = subjectTrusted != null;
                                }
                            }
                        }
                        if(!verdict)
                            break;
                    } while (++count < 10);
                }
            }
        }
        finally
        {
            trustDataWithBackupInPlace.RevocationChecks = WTD_REVOKE_NONE;
            trustDataWithBackupInPlace.UnionChoice = WTD_CHOICE_FILE;
            trustDataWithBackupInPlace.StateAction = WTD_STATEACTION_CLOSE;
            // Here the close request is written over the same block that the verify call used,
            // rather than into a new one.
            Marshal.StructureToPtr(trustDataWithBackupInPlace, trustDataIntPtr, false);

            // Release the context
            WinVerifyTrust(IntPtr.Zero, actionID, trustDataIntPtr);
        
            // And free the memory
            if (trustDataWithBackupInPlace.FileInfo != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(trustDataWithBackupInPlace.FileInfo);
            }
            Marshal.FreeHGlobal(actionID);
            Marshal.FreeHGlobal(trustDataIntPtr);
        }

        return verdict;
    }
}
