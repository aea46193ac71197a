/*
 * Stand-in for MDSConnection.dll, the native network layer of the market data server's maker,
 * which cannot be had here. It holds the eleven functions that src/MdsApi/MDSConnection.cs
 * imports, over POSIX sockets, and is built as MDSConnection.dll.so so that
 * DllImport("MDSConnection.dll") finds it on Linux. Statuses are OperationStatus values and
 * booleans are ints. A receive hands over one whole message as MessageWriter frames it: a header
 * byte 0xA8 | n, n bytes of bit-packed length, then that many bytes.
 */
#include <errno.h>
#include <fcntl.h>
#include <netdb.h>
#include <poll.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <time.h>
#include <unistd.h>

enum { STATUS_OK = 0, STATUS_ERROR = 1, STATUS_TIMEOUT = 2, STATUS_BUFFER_OVERLOAD = 4 };
enum { MAX_CONNECTIONS = 256, MAGIC_PATTERN = 0xA8 };

typedef struct
{
	int handle;				/* 0 while the slot is free */
	int fd;					/* -1 while not connected */
	int connected;
	int unicode;
	int lastError;
	char description[256];
	unsigned char *pending;	/* a whole message read but not yet handed over */
	int pendingSize;
} Connection;

static Connection connections[MAX_CONNECTIONS];
static int nextHandle = 1;
static pthread_mutex_t tableLock = PTHREAD_MUTEX_INITIALIZER;

static Connection *Find(int handle)
{
	if (handle <= 0)
		return NULL;
	for (int i = 0; i < MAX_CONNECTIONS; ++i)
		if (connections[i].handle == handle)
			return &connections[i];
	return NULL;
}

static int Fail(Connection *c, int error, const char *text, int status)
{
	c->lastError = error;
	snprintf(c->description, sizeof(c->description), "%s", text ? text : strerror(error));
	return status;
}

static void Close(Connection *c)
{
	if (c->fd >= 0)
		close(c->fd);
	c->fd = -1;
	c->connected = 0;
	free(c->pending);
	c->pending = NULL;
}

static long long NowMs(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return ts.tv_sec * 1000LL + ts.tv_nsec / 1000000;
}

/* 1 when fd is ready for events, 0 on timeout (0 or less: no limit), -1 on error */
static int Wait(int fd, short events, int timeoutMs)
{
	long long deadline = NowMs() + timeoutMs;
	for (;;)
	{
		int left = timeoutMs <= 0 ? -1 : (int)(deadline - NowMs());
		if (timeoutMs > 0 && left < 0)
			left = 0;
		struct pollfd p = { fd, events, 0 };
		int n = poll(&p, 1, left);
		if (n >= 0 || errno != EINTR)
			return n > 0 ? 1 : n;
	}
}

/* Reads exactly size bytes; 0 when done, else a status with the error recorded */
static int ReadAll(Connection *c, unsigned char *buffer, int size)
{
	while (size > 0)
	{
		ssize_t n = recv(c->fd, buffer, size, 0);
		if (n < 0 && errno == EINTR)
			continue;
		if (n <= 0)
		{
			int error = n == 0 ? ECONNRESET : errno;
			Close(c);
			return Fail(c, error, n == 0 ? "connection closed by peer" : NULL, STATUS_ERROR);
		}
		buffer += n;
		size -= (int)n;
	}
	return STATUS_OK;
}

int MDSCreateConnection(void)
{
	int handle = 0;
	pthread_mutex_lock(&tableLock);
	for (int i = 0; i < MAX_CONNECTIONS && handle == 0; ++i)
	{
		if (connections[i].handle == 0)
		{
			memset(&connections[i], 0, sizeof(Connection));
			connections[i].fd = -1;
			connections[i].handle = handle = nextHandle++;
		}
	}
	pthread_mutex_unlock(&tableLock);
	return handle;
}

int MDSDestroyConnection(int handle)
{
	pthread_mutex_lock(&tableLock);
	Connection *c = Find(handle);
	if (c)
	{
		Close(c);
		c->handle = 0;
	}
	pthread_mutex_unlock(&tableLock);
	return c ? STATUS_OK : STATUS_ERROR;
}

int MDSConnect(int handle, const char *serverName, unsigned short serverPort, int timeoutInMillisec)
{
	Connection *c = Find(handle);
	if (!c)
		return STATUS_ERROR;
	Close(c);

	char port[8];
	snprintf(port, sizeof(port), "%u", serverPort);
	struct addrinfo hints = { 0 }, *addresses;
	hints.ai_family = AF_UNSPEC;
	hints.ai_socktype = SOCK_STREAM;
	int gai = getaddrinfo(serverName, port, &hints, &addresses);
	if (gai != 0)
		return Fail(c, gai == EAI_SYSTEM ? errno : EHOSTUNREACH, gai_strerror(gai), STATUS_ERROR);

	int status = STATUS_ERROR;
	for (struct addrinfo *a = addresses; a && !c->connected; a = a->ai_next)
	{
		int fd = socket(a->ai_family, a->ai_socktype | SOCK_NONBLOCK, a->ai_protocol);
		if (fd < 0)
		{
			status = Fail(c, errno, NULL, STATUS_ERROR);
			continue;
		}
		int error = connect(fd, a->ai_addr, a->ai_addrlen) == 0 ? 0 : errno;
		if (error == EINPROGRESS)
		{
			socklen_t length = sizeof(error);
			int ready = Wait(fd, POLLOUT, timeoutInMillisec);
			if (ready == 0)
				error = ETIMEDOUT;
			else if (ready < 0 || getsockopt(fd, SOL_SOCKET, SO_ERROR, &error, &length) < 0)
				error = errno;
		}
		if (error == 0)
		{
			c->fd = fd;
			c->connected = 1;
			status = STATUS_OK;
			/* blocking from here on: waits go through poll */
			fcntl(fd, F_SETFL, fcntl(fd, F_GETFL) & ~O_NONBLOCK);
		}
		else
		{
			close(fd);
			status = Fail(c, error, NULL, error == ETIMEDOUT ? STATUS_TIMEOUT : STATUS_ERROR);
		}
	}
	freeaddrinfo(addresses);
	return status;
}

void MDSDisconnect(int handle)
{
	Connection *c = Find(handle);
	if (c)
		Close(c);
}

int MDSGetLastNetworkError(int handle)
{
	Connection *c = Find(handle);
	return c ? c->lastError : EBADF;
}

const char *MDSGetLastErrorDescription(int handle)
{
	Connection *c = Find(handle);
	return c ? c->description : "invalid connection handle";
}

int MDSIsConnected(int handle)
{
	Connection *c = Find(handle);
	return c ? c->connected : 0;
}

int MDSSend(int handle, const void *buffer, int bufferSize)
{
	Connection *c = Find(handle);
	if (!c)
		return STATUS_ERROR;
	if (!c->connected)
		return Fail(c, ENOTCONN, NULL, STATUS_ERROR);

	const char *data = buffer;
	while (bufferSize > 0)
	{
		ssize_t n = send(c->fd, data, bufferSize, MSG_NOSIGNAL);
		if (n < 0 && errno == EINTR)
			continue;
		if (n < 0)
		{
			int error = errno;
			Close(c);
			return Fail(c, error, NULL, STATUS_ERROR);
		}
		data += n;
		bufferSize -= (int)n;
	}
	return STATUS_OK;
}

int MDSReceive(int handle, void *buffer, int bufferSize, int *bytesWritten, int timeoutInMillisec)
{
	Connection *c = Find(handle);
	if (!c)
		return STATUS_ERROR;
	if (!c->pending)
	{
		if (!c->connected)
			return Fail(c, ENOTCONN, NULL, STATUS_ERROR);

		int ready = Wait(c->fd, POLLIN, timeoutInMillisec);
		if (ready == 0)
			return Fail(c, ETIMEDOUT, NULL, STATUS_TIMEOUT);
		if (ready < 0)
			return Fail(c, errno, NULL, STATUS_ERROR);

		/* header byte 0xA8 | n, then n bytes of length, highest 7-bit group first */
		unsigned char header[4];
		int status = ReadAll(c, header, 1);
		if (status != STATUS_OK)
			return status;
		int lengthSize = header[0] & 0x03;
		if ((header[0] & 0xF8) != MAGIC_PATTERN || lengthSize == 0)
			return Fail(c, EPROTO, "not a message header", STATUS_ERROR);
		if ((status = ReadAll(c, header + 1, lengthSize)) != STATUS_OK)
			return status;
		int length = 0;
		for (int i = 1; i <= lengthSize; ++i)
			length = length * 128 + (header[i] & 0x7F);

		int size = 1 + lengthSize + length;
		unsigned char *message = malloc(size);
		if (!message)
			return Fail(c, ENOMEM, NULL, STATUS_ERROR);
		memcpy(message, header, 1 + lengthSize);
		if ((status = ReadAll(c, message + 1 + lengthSize, length)) != STATUS_OK)
		{
			free(message);
			return status;
		}
		c->pending = message;
		c->pendingSize = size;
	}

	*bytesWritten = c->pendingSize;
	if (c->pendingSize > bufferSize)
		return Fail(c, ENOBUFS, NULL, STATUS_BUFFER_OVERLOAD);
	memcpy(buffer, c->pending, c->pendingSize);
	free(c->pending);
	c->pending = NULL;
	return STATUS_OK;
}

int MDSIsUnicode(int handle)
{
	Connection *c = Find(handle);
	return c ? c->unicode : 0;
}

void MDSSetUnicode(int handle, int unicode)
{
	Connection *c = Find(handle);
	if (c)
		c->unicode = unicode != 0;
}
