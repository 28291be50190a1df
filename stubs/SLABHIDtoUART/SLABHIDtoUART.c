/*
 * Plain stand-in for the native USB HID-to-UART bridge library (SLABHIDtoUART), with only the calls 004's
 * HidCommandChannel makes, so that the project's own USB channel runs on this machine: no USB device is rebuilt. The
 * bridge's UART is a TCP link to a device stand-in on 127.0.0.1 (stubs/DeviceStandIn, which answers the same framing),
 * at the port the environment variable OBLANIA_HID_PORT names; without it no bridge is attached. The statuses are the
 * library's: 0 success, 0x01 device not found, 0x12 read timed out, 0x13 write timed out.
 * Built as libSLABHIDtoUART.so beside the tests (tests/Oblania.Tests/Oblania.Tests.csproj).
 */
#include <arpa/inet.h>
#include <limits.h>
#include <netinet/in.h>
#include <poll.h>
#include <stdlib.h>
#include <sys/socket.h>
#include <unistd.h>

#define SUCCESS 0x00
#define DEVICE_NOT_FOUND 0x01
#define INVALID_HANDLE 0x02
#define READ_TIMED_OUT 0x12
#define WRITE_TIMED_OUT 0x13

typedef struct
{
    int socket;
    volatile unsigned int readTimeout;
} Bridge;

static int Port(void)
{
    const char *port = getenv("OBLANIA_HID_PORT");
    return port != NULL ? atoi(port) : 0;
}

int HidUart_GetNumDevices(unsigned int *numDevices, unsigned short vendorId, unsigned short productId)
{
    *numDevices = Port() > 0 ? 1 : 0;
    return SUCCESS;
}

int HidUart_Open(void **device, unsigned int deviceNumber, unsigned short vendorId, unsigned short productId)
{
    struct sockaddr_in address = { 0 };
    Bridge *bridge;
    int link;
    if (Port() <= 0 || deviceNumber != 0)
        return DEVICE_NOT_FOUND;
    link = socket(AF_INET, SOCK_STREAM, 0);
    address.sin_family = AF_INET;
    address.sin_port = htons((unsigned short)Port());
    address.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    if (link < 0 || connect(link, (struct sockaddr *)&address, sizeof address) != 0)
    {
        if (link >= 0)
            close(link);
        return DEVICE_NOT_FOUND;
    }
    bridge = malloc(sizeof(Bridge));
    bridge->socket = link;
    bridge->readTimeout = 1000;
    *device = bridge;
    return SUCCESS;
}

int HidUart_SetUartConfig(void *device, unsigned int baudRate, unsigned char dataBits, unsigned char parity, unsigned char stopBits, unsigned char flowControl)
{
    return device != NULL ? SUCCESS : INVALID_HANDLE;
}

int HidUart_SetTimeouts(void *device, unsigned int readTimeout, unsigned int writeTimeout)
{
    if (device == NULL)
        return INVALID_HANDLE;
    ((Bridge *)device)->readTimeout = readTimeout;
    return SUCCESS;
}

/* Waits for the bytes asked in slices of 50 ms, so a timeout set meanwhile (Close sets 0) ends a read that waits. */
int HidUart_Read(void *device, unsigned char *buffer, unsigned int numBytesToRead, unsigned int *numBytesRead)
{
    Bridge *bridge = device;
    unsigned int waited = 0;
    *numBytesRead = 0;
    if (bridge == NULL)
        return INVALID_HANDLE;
    while (*numBytesRead < numBytesToRead)
    {
        struct pollfd ready = { bridge->socket, POLLIN, 0 };
        ssize_t got;
        if (bridge->readTimeout != UINT_MAX && waited >= bridge->readTimeout)
            return READ_TIMED_OUT;
        if (poll(&ready, 1, 50) <= 0)
        {
            waited += 50;
            continue;
        }
        got = recv(bridge->socket, buffer + *numBytesRead, numBytesToRead - *numBytesRead, 0);
        if (got <= 0)
            return READ_TIMED_OUT;
        *numBytesRead += (unsigned int)got;
    }
    return SUCCESS;
}

int HidUart_Write(void *device, unsigned char *buffer, unsigned int numBytesToWrite, unsigned int *numBytesWritten)
{
    Bridge *bridge = device;
    *numBytesWritten = 0;
    if (bridge == NULL)
        return INVALID_HANDLE;
    while (*numBytesWritten < numBytesToWrite)
    {
        ssize_t sent = send(bridge->socket, buffer + *numBytesWritten, numBytesToWrite - *numBytesWritten, MSG_NOSIGNAL);
        if (sent <= 0)
            return WRITE_TIMED_OUT;
        *numBytesWritten += (unsigned int)sent;
    }
    return SUCCESS;
}

int HidUart_CancelIo(void *device)
{
    return device != NULL ? SUCCESS : INVALID_HANDLE;
}

int HidUart_Close(void *device)
{
    Bridge *bridge = device;
    if (bridge == NULL)
        return INVALID_HANDLE;
    close(bridge->socket);
    free(bridge);
    return SUCCESS;
}
