/* Stand-in for the Nikon total-station download/upload library the communication wizard of part 097 calls
   (DlgCommunicationWizard: Descar, Carreg). No instrument is attached here: each call transfers nothing, counts no
   characters, and returns 1, the library's "communication error" count, which the wizard reports to the user. */

int Descar(char *fileName, int port, int dataBits, int parity, int speedIndex, int stopBits, int device, int dataType,
           int *charCount, void *flag)
{
    (void) fileName; (void) port; (void) dataBits; (void) parity; (void) speedIndex; (void) stopBits;
    (void) device; (void) dataType; (void) flag;
    if (charCount)
        *charCount = 0;
    return 1;
}

int Carreg(char *fileName, int port, int dataBits, int parity, int speedIndex, int stopBits, int device, int dataType,
           int *charCount, void *flag)
{
    (void) fileName; (void) port; (void) dataBits; (void) parity; (void) speedIndex; (void) stopBits;
    (void) device; (void) dataType; (void) flag;
    if (charCount)
        *charCount = 0;
    return 1;
}
