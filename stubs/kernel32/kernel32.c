/*
 * Stand-in for kernel32's WritePrivateProfileString and GetPrivateProfileString (Windows), which
 * Configuration.Ini calls through [DllImport("kernel32")]. Under Mono on Linux that loads
 * libkernel32.so from the folder of VelneRex.dll; the project's build makes it with gcc.
 * Only what Ini.cs calls. Section and key names match ignoring case.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* One line of the file: a "[section]", a "key=value" or anything else, trimmed. */
typedef struct
{
    const char *sText;
    size_t nLength;
    int bSection;
    int bKey;
    const char *sName;
    size_t nNameLength;
    const char *sValue;
    size_t nValueLength;
} Line;

static void Trim(const char **psText, size_t *pnLength)
{
    while (*pnLength > 0 && isspace((unsigned char)**psText)) { (*psText)++; (*pnLength)--; }
    while (*pnLength > 0 && isspace((unsigned char)(*psText)[*pnLength - 1])) (*pnLength)--;
}

static int SameName(const char *sName, size_t nNameLength, const char *sWanted)
{
    return strlen(sWanted) == nNameLength && strncasecmp(sName, sWanted, nNameLength) == 0;
}

/* Reads the whole file (an empty text when it is missing) and cuts it into lines. */
static Line *ReadLines(const char *sPath, char **psText, size_t *pnLines)
{
    size_t nLength = 0;
    FILE *oFile = fopen(sPath, "rb");
    char *sText = NULL;

    if (oFile != NULL)
    {
        fseek(oFile, 0, SEEK_END);
        nLength = (size_t)ftell(oFile);
        fseek(oFile, 0, SEEK_SET);
        sText = malloc(nLength + 1);
        nLength = fread(sText, 1, nLength, oFile);
        fclose(oFile);
    }
    else
        sText = malloc(1);

    Line *aoLines = calloc(nLength + 1, sizeof(Line));
    size_t nLines = 0;
    const char *sStart = sText;
    const char *sEnd = sText + nLength;

    while (sStart < sEnd)
    {
        const char *sNewLine = memchr(sStart, '\n', (size_t)(sEnd - sStart));
        size_t nLineLength = (sNewLine != NULL ? sNewLine : sEnd) - sStart;
        Line *oLine = &aoLines[nLines++];

        oLine->sText = sStart;
        oLine->nLength = nLineLength;
        Trim(&oLine->sText, &oLine->nLength);

        if (oLine->nLength >= 2 && oLine->sText[0] == '[' && oLine->sText[oLine->nLength - 1] == ']')
        {
            oLine->bSection = 1;
            oLine->sName = oLine->sText + 1;
            oLine->nNameLength = oLine->nLength - 2;
            Trim(&oLine->sName, &oLine->nNameLength);
        }
        else if (oLine->nLength > 0 && oLine->sText[0] != ';')
        {
            const char *sEqual = memchr(oLine->sText, '=', oLine->nLength);

            if (sEqual != NULL)
            {
                oLine->bKey = 1;
                oLine->sName = oLine->sText;
                oLine->nNameLength = sEqual - oLine->sText;
                Trim(&oLine->sName, &oLine->nNameLength);
                oLine->sValue = sEqual + 1;
                oLine->nValueLength = oLine->sText + oLine->nLength - oLine->sValue;
                Trim(&oLine->sValue, &oLine->nValueLength);
            }
        }

        sStart += nLineLength + 1;
    }

    *psText = sText;
    *pnLines = nLines;
    return aoLines;
}

/*
 * Sets the key's value, adding the key at the end of its section, and the section at the end of
 * the file (created when missing). Returns non-zero on success.
 */
int WritePrivateProfileString(const char *sSection, const char *sKey, const char *sValue, const char *sPath)
{
    if (sSection == NULL || sKey == NULL || sValue == NULL || sPath == NULL)
        return 0;

    char *sText;
    size_t nLines;
    Line *aoLines = ReadLines(sPath, &sText, &nLines);
    long iSection = -1, iKey = -1, iInsert = -1;
    int bInSection = 0;

    for (size_t i = 0; i < nLines; i++)
    {
        if (aoLines[i].bSection)
        {
            bInSection = iSection < 0 && SameName(aoLines[i].sName, aoLines[i].nNameLength, sSection);
            if (bInSection)
                iSection = iInsert = (long)i;
        }
        else if (bInSection && aoLines[i].nLength > 0)
        {
            iInsert = (long)i;
            if (iKey < 0 && aoLines[i].bKey && SameName(aoLines[i].sName, aoLines[i].nNameLength, sKey))
                iKey = (long)i;
        }
    }

    FILE *oFile = fopen(sPath, "wb");
    if (oFile != NULL)
    {
        for (size_t i = 0; i < nLines; i++)
        {
            if ((long)i == iKey)
                fprintf(oFile, "%s=%s\n", sKey, sValue);
            else
                fprintf(oFile, "%.*s\n", (int)aoLines[i].nLength, aoLines[i].sText);

            if ((long)i == iInsert && iKey < 0)
                fprintf(oFile, "%s=%s\n", sKey, sValue);
        }

        if (iSection < 0)
            fprintf(oFile, "[%s]\n%s=%s\n", sSection, sKey, sValue);

        fclose(oFile);
    }

    free(aoLines);
    free(sText);
    return oFile != NULL;
}

/* Adds one name and its '\0' to a list; once the buffer is full, the list is cut. */
static void AddName(char *sBuffer, int nSize, size_t *pnUsed, int *pbFull, const char *sName, size_t nLength)
{
    if (*pbFull)
        return;

    if (*pnUsed + nLength + 2 > (size_t)nSize)
    {
        size_t nFit = (size_t)nSize - 2 - *pnUsed;
        memcpy(sBuffer + *pnUsed, sName, nFit);
        sBuffer[nSize - 2] = '\0';
        sBuffer[nSize - 1] = '\0';
        *pbFull = 1;
        return;
    }

    memcpy(sBuffer + *pnUsed, sName, nLength);
    *pnUsed += nLength;
    sBuffer[(*pnUsed)++] = '\0';
}

/*
 * NULL section: every section name; NULL key: every key of the section. Each name is followed by
 * '\0', and the list by one more; a list that does not fit is cut and nSize - 2 returned.
 * Otherwise the key's value, or sDefault when the file, section or key is missing, cut to
 * nSize - 1 characters; its length is returned.
 */
int GetPrivateProfileString(const char *sSection, const char *sKey, const char *sDefault, char *sBuffer, int nSize, const char *sPath)
{
    if (sBuffer == NULL || nSize < 2 || sPath == NULL)
    {
        if (sBuffer != NULL && nSize > 0)
            sBuffer[0] = '\0';
        return 0;
    }

    char *sText;
    size_t nLines;
    Line *aoLines = ReadLines(sPath, &sText, &nLines);
    int bInSection = 0, bFull = 0, nResult;
    size_t nUsed = 0;
    const char *sFound = sDefault != NULL ? sDefault : "";
    size_t nFound = strlen(sFound);

    for (size_t i = 0; i < nLines; i++)
    {
        Line *oLine = &aoLines[i];

        if (oLine->bSection)
        {
            if (sSection == NULL)
                AddName(sBuffer, nSize, &nUsed, &bFull, oLine->sName, oLine->nNameLength);
            else
                bInSection = SameName(oLine->sName, oLine->nNameLength, sSection);
        }
        else if (bInSection && oLine->bKey)
        {
            if (sKey == NULL)
                AddName(sBuffer, nSize, &nUsed, &bFull, oLine->sName, oLine->nNameLength);
            else if (SameName(oLine->sName, oLine->nNameLength, sKey))
            {
                sFound = oLine->sValue;
                nFound = oLine->nValueLength;
                break;
            }
        }
    }

    if (sSection == NULL || sKey == NULL)
    {
        if (!bFull)
            sBuffer[nUsed] = '\0';
        nResult = bFull ? nSize - 2 : (int)nUsed;
    }
    else
    {
        if (nFound > (size_t)nSize - 1)
            nFound = (size_t)nSize - 1;
        memcpy(sBuffer, sFound, nFound);
        sBuffer[nFound] = '\0';
        nResult = (int)nFound;
    }

    free(aoLines);
    free(sText);
    return nResult;
}
