/*
 * Stand-in for the native Linx C library (libLinx64.so) behind 029 LinxCsApi: the video servers'
 * device library, which can't be had. Implements only the entry points the example calls, with
 * the packed structure layouts of LinxCsApi (LINX_IPADDRESS 6 bytes, LINX_ID 76 bytes).
 * Built by stubs/Linx/Linx.targets with gcc.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define BOFERR_NO_ERROR 0u
#define BOFERR_INVALID_PARAM 0xC0090101u
#define BOFERR_BUFFER_TOO_SMALL 0xC0090103u
#define BOFERR_NOT_SUPPORTED 0xC0090112u

#define LINX_ID_TYPE_LSM 1u
#define LINX_MAX_CLIP_DATABASERECORD 10828u
#define LINX_MAX_CLIP_PARALLELISM 26u

#pragma pack(push, 1)
typedef struct
{
    uint8_t pIpAddress_U8[4];
    uint16_t IpPort_U16;
} LINX_IPADDRESS_X;

typedef struct
{
    uint32_t IdType_E;
    uint32_t IdSize_U32;
    uint8_t pId_U8[64];
    uint32_t NumMachine_U32;
} LINX_ID_X;
#pragma pack(pop)

/* The stand-in's own version number. */
uint32_t LINX_GetVersion(uint32_t *_pVersion_U32)
{
    if (_pVersion_U32 == NULL)
        return BOFERR_INVALID_PARAM;
    *_pVersion_U32 = 102000304u;
    return BOFERR_NO_ERROR;
}

uint32_t LINX_SetIpAddress(uint8_t _Ip1_U8, uint8_t _Ip2_U8, uint8_t _Ip3_U8, uint8_t _Ip4_U8,
                           uint16_t _Port_U16, LINX_IPADDRESS_X *_pIpAddress_X)
{
    if (_pIpAddress_X == NULL)
        return BOFERR_INVALID_PARAM;
    _pIpAddress_X->pIpAddress_U8[0] = _Ip1_U8;
    _pIpAddress_X->pIpAddress_U8[1] = _Ip2_U8;
    _pIpAddress_X->pIpAddress_U8[2] = _Ip3_U8;
    _pIpAddress_X->pIpAddress_U8[3] = _Ip4_U8;
    _pIpAddress_X->IpPort_U16 = _Port_U16;
    return BOFERR_NO_ERROR;
}

uint32_t LINX_IpAdressToString(const LINX_IPADDRESS_X *_pIpAddress_X, uint32_t *_pNbMaxChar_U32, char *_pString_c)
{
    int n;
    if (_pIpAddress_X == NULL || _pNbMaxChar_U32 == NULL || _pString_c == NULL)
        return BOFERR_INVALID_PARAM;
    n = snprintf(_pString_c, *_pNbMaxChar_U32, "%u.%u.%u.%u:%u", _pIpAddress_X->pIpAddress_U8[0],
                 _pIpAddress_X->pIpAddress_U8[1], _pIpAddress_X->pIpAddress_U8[2],
                 _pIpAddress_X->pIpAddress_U8[3], _pIpAddress_X->IpPort_U16);
    if (n < 0 || (uint32_t)n >= *_pNbMaxChar_U32)
        return BOFERR_BUFFER_TOO_SMALL;
    *_pNbMaxChar_U32 = (uint32_t)n;
    return BOFERR_NO_ERROR;
}

/* An LSM id keeps the clip number (4 bytes, little-endian) and the camera (1 byte). */
uint32_t LINX_SetIdLsm(uint32_t _NumLsm_U32, uint8_t _Camera_U8, uint32_t _NumMachine_U32, LINX_ID_X *_pId_X)
{
    if (_pId_X == NULL || _NumLsm_U32 < 1 || _NumLsm_U32 > LINX_MAX_CLIP_DATABASERECORD
        || _Camera_U8 >= LINX_MAX_CLIP_PARALLELISM)
        return BOFERR_INVALID_PARAM;
    memset(_pId_X, 0, sizeof(*_pId_X));
    _pId_X->IdType_E = LINX_ID_TYPE_LSM;
    _pId_X->IdSize_U32 = 5;
    memcpy(_pId_X->pId_U8, &_NumLsm_U32, 4);
    _pId_X->pId_U8[4] = _Camera_U8;
    _pId_X->NumMachine_U32 = _NumMachine_U32;
    return BOFERR_NO_ERROR;
}

/* Prints an LSM id as "LSM 123B/02": number, camera letter, machine. */
uint32_t LINX_IdToString(const LINX_ID_X *_pId_X, uint32_t *_pNbMaxChar_U32, char *_pString_c)
{
    uint32_t num;
    int n;
    if (_pId_X == NULL || _pNbMaxChar_U32 == NULL || _pString_c == NULL)
        return BOFERR_INVALID_PARAM;
    if (_pId_X->IdType_E != LINX_ID_TYPE_LSM)
        return BOFERR_NOT_SUPPORTED;
    memcpy(&num, _pId_X->pId_U8, 4);
    n = snprintf(_pString_c, *_pNbMaxChar_U32, "LSM %03u%c/%02u", num, 'A' + _pId_X->pId_U8[4],
                 _pId_X->NumMachine_U32);
    if (n < 0 || (uint32_t)n >= *_pNbMaxChar_U32)
        return BOFERR_BUFFER_TOO_SMALL;
    *_pNbMaxChar_U32 = (uint32_t)n;
    return BOFERR_NO_ERROR;
}
