/*
 * Stand-in of the native BlueTools.dll (a Windows CE Bluetooth stack) for Linux and Mono.
 * Mono loads it for "BlueTools.dll" through Privitix.BlueTools.dll.config (dllmap).
 * Every handle is one Obj; getters hand out copies that the managed wrapper owns and destroys.
 * Errors stay on the handle until Toolkit_GetErrorNumber/Toolkit_ClearError read them, and only
 * the thread whose call failed sees them (a stream is read on one thread and closed on another).
 * The "air" is the loopback interface: an advertised service is a TCP port on 127.0.0.1 and every
 * device in range offers the services advertised here; a service stream (Provider) is a socket.
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <errno.h>
#include <unistd.h>
#include <pthread.h>
#include <sys/ioctl.h>
#include <sys/socket.h>
#include <poll.h>

typedef uint16_t wchar16;

/* Privitix.BlueTools.ErrorCode */
enum { ERR_NONE, ERR_INVALID_ADDRESS, ERR_INVALID_SDP_TYPE, ERR_SDP_RECORD_LOCKED, ERR_STREAM_CLOSED,
       ERR_CONNECTION_LOST, ERR_SOCKET };
/* Privitix.BlueTools.SDP.DataType (SDP type descriptors) */
enum { T_NULL, T_UINT, T_INT, T_UUID, T_STRING, T_BOOL, T_SEQUENCE, T_ALTERNATIVE, T_URL };

typedef struct Obj {
	int error; char *message; pthread_t errorThread;
	int nap; uint32_t sap; int scn;       /* address */
	wchar16 *text;                        /* entity name, string or URL value */
	struct Obj *address;                  /* entity address */
	int remote, deviceClass, port;        /* device, service */
	unsigned char guid[16];               /* service class, UUID value */
	int type, size; uint64_t value;       /* data element */
	uint32_t key;                         /* attribute id */
	struct Obj **items; int count;        /* list, sequence, record attributes, attribute value */
	int fd, lastRead, closed;             /* provider */
	struct Obj *source; int eventType; void *eventObject; /* event */
} Obj;

static Obj *obj_new(void) { Obj *o = calloc(1, sizeof(Obj)); o->scn = -1; o->fd = -1; return o; }

static wchar16 *wdup(const wchar16 *s)
{
	size_t n = 0; wchar16 *d;
	if (!s) return NULL;
	while (s[n]) n++;
	d = malloc((n + 1) * 2); memcpy(d, s, (n + 1) * 2);
	return d;
}

static void add_item(Obj *list, Obj *item)
{
	list->items = realloc(list->items, (list->count + 1) * sizeof(Obj *));
	list->items[list->count++] = item;
}

static Obj *obj_copy(const Obj *o)
{
	Obj *c; int i;
	if (!o) return NULL;
	c = malloc(sizeof(Obj)); *c = *o;
	c->error = 0; c->message = NULL; c->fd = -1;
	c->text = wdup(o->text);
	c->address = obj_copy(o->address);
	c->items = NULL; c->count = 0;
	for (i = 0; i < o->count; i++) add_item(c, obj_copy(o->items[i]));
	return c;
}

static void obj_free(Obj *o)
{
	int i;
	if (!o) return;
	for (i = 0; i < o->count; i++) obj_free(o->items[i]);
	free(o->items); free(o->text); free(o->message); obj_free(o->address);
	if (o->fd >= 0) close(o->fd);
	free(o);
}

static void set_error(Obj *o, int code, const char *message)
{
	if (!o) return;
	free(o->message);
	o->error = code; o->message = strdup(message); o->errorThread = pthread_self();
}

/* A BSTR: 4 bytes of byte length, UTF-16 text, a 2-byte terminator; the pointer is to the text. */
static void *bstr_w(const wchar16 *s, size_t n)
{
	char *b = malloc(4 + n * 2 + 2);
	*(uint32_t *)b = (uint32_t)(n * 2);
	if (n) memcpy(b + 4, s, n * 2);
	b[4 + n * 2] = b[5 + n * 2] = 0;
	return b + 4;
}

static void *bstr_a(const char *s)
{
	size_t n = strlen(s), i; void *r;
	wchar16 *w = malloc((n + 1) * 2);
	for (i = 0; i < n; i++) w[i] = (unsigned char)s[i];
	r = bstr_w(w, n); free(w);
	return r;
}

static void *bstr_text(const wchar16 *s)
{
	size_t n = 0;
	if (!s) return NULL;
	while (s[n]) n++;
	return bstr_w(s, n);
}

/* ---- Toolkit (the managed half reads errors and frees strings through these) ---- */
static int own_error(Obj *o) { return o && o->error && pthread_equal(o->errorThread, pthread_self()); }
int Toolkit_GetErrorNumber(Obj *o) { return own_error(o) ? o->error : 0; }
void *Toolkit_GetErrorMessage(Obj *o) { return (own_error(o) && o->message) ? bstr_a(o->message) : NULL; }
void Toolkit_ClearError(Obj *o) { if (own_error(o)) { o->error = 0; free(o->message); o->message = NULL; } }
void Toolkit_FreeBstr(char *bstr) { if (bstr) free(bstr - 4); }

/* ---- Address: NAP (16 bits) and SAP (32 bits) of the 48-bit address, plus a channel ---- */
Obj *Address_Create2(int nap, int sap, int scn)
{
	Obj *o = obj_new();
	o->nap = nap & 0xFFFF; o->sap = (uint32_t)sap; o->scn = scn;
	return o;
}

Obj *Address_Create0(Obj *host, int scn) { return Address_Create2(host->nap, (int)host->sap, scn); }

Obj *Address_Create1(const wchar16 *text)
{
	char s[64]; unsigned b[6]; int i, scn = -1, n;
	Obj *o = obj_new();
	for (i = 0; text && text[i] && i < 63; i++) s[i] = text[i] < 128 ? (char)text[i] : '?';
	s[i] = 0;
	n = sscanf(s, "%2x:%2x:%2x:%2x:%2x:%2x:%d", &b[0], &b[1], &b[2], &b[3], &b[4], &b[5], &scn);
	if (n < 6) {
		set_error(o, ERR_INVALID_ADDRESS, "Not a Bluetooth address (XX:XX:XX:XX:XX:XX[:channel])");
		return o;
	}
	o->nap = (b[0] << 8) | b[1];
	o->sap = ((uint32_t)b[2] << 24) | (b[3] << 16) | (b[4] << 8) | b[5];
	o->scn = n == 7 ? scn : -1;
	return o;
}

void Address_Destroy(Obj *o) { obj_free(o); }
Obj *Address_GetHostAddress(Obj *o) { return Address_Create2(o->nap, (int)o->sap, -1); }
int Address_GetServiceChannelNumber(Obj *o) { return o->scn; }
int Address_GetSAP(Obj *o) { return (int)o->sap; }
int Address_GetNAP(Obj *o) { return o->nap; }

void *Address_ToString(Obj *o)
{
	char s[40];
	int n = sprintf(s, "%02X:%02X:%02X:%02X:%02X:%02X", (o->nap >> 8) & 0xFF, o->nap & 0xFF,
		(o->sap >> 24) & 0xFF, (o->sap >> 16) & 0xFF, (o->sap >> 8) & 0xFF, o->sap & 0xFF);
	if (o->scn >= 0) sprintf(s + n, ":%d", o->scn);
	return bstr_a(s);
}

/* ---- Entity, Device, Service ---- */
void Entity_Destroy(Obj *o) { obj_free(o); }
void *Entity_GetName(Obj *o) { return bstr_text(o->text); }
int Entity_IsRemote(Obj *o) { return o->remote; }
Obj *Entity_GetAddress(Obj *o) { return o->address ? obj_copy(o->address) : Address_Create2(0, 0, -1); }

int Entity_Equals(Obj *a, Obj *b)
{
	if (!a || !b) return a == b;
	if (!a->address || !b->address) return a->address == b->address;
	return a->address->nap == b->address->nap && a->address->sap == b->address->sap
		&& a->address->scn == b->address->scn;
}

Obj *Device_Create(const wchar16 *name, const wchar16 *address, int deviceClass, int remote)
{
	Obj *o = obj_new();
	o->text = wdup(name);
	o->address = Address_Create1(address);
	if (o->address->error) set_error(o, o->address->error, o->address->message);
	o->deviceClass = deviceClass; o->remote = remote;
	return o;
}

int Device_GetDeviceClass(Obj *o) { return o->deviceClass; }
int Device_IsRemote(Obj *o) { return o->remote; }

Obj *Service_Create(const wchar16 *name, const wchar16 *address, const unsigned char *guid)
{
	Obj *o = obj_new();
	o->text = wdup(name);
	memcpy(o->guid, guid, 16);
	o->address = Address_Create1(address);
	return o;
}

void Service_GetServiceType(Obj *o, unsigned char *guid) { memcpy(guid, o->guid, 16); }
int Service_GetPort(Obj *o) { return o->port; }

/* ---- Lists (devices, services, SDP data elements) ---- */
Obj *List_Create(void) { return obj_new(); }
void List_Destroy(Obj *l) { obj_free(l); }
int List_GetLength(Obj *l) { return l->count; }
Obj *List_GetItem(Obj *l, int i) { return (i >= 0 && i < l->count) ? obj_copy(l->items[i]) : NULL; }
void List_Add(Obj *l, Obj *item) { add_item(l, obj_copy(item)); }
void DeviceList_Add(Obj *l, Obj *device) { add_item(l, device); }

void DeviceList_Destroy(Obj *l) { obj_free(l); }
int DeviceList_GetDeviceCount(Obj *l) { return l->count; }
Obj *DeviceList_GetDevice(Obj *l, int i) { return List_GetItem(l, i); }
void ServiceList_Destroy(Obj *l) { obj_free(l); }
int ServiceList_GetServiceCount(Obj *l) { return l->count; }
Obj *ServiceList_GetService(Obj *l, int i) { return List_GetItem(l, i); }

/* ---- Advertised services (the stand-in's SDP database) ---- */
static pthread_mutex_t registry_lock = PTHREAD_MUTEX_INITIALIZER;
static Obj registry;

/* Takes the next free channel for the service and records the loopback port it listens on. */
int Server_Advertise(Obj *service, int port)
{
	int scn = 1, i;
	pthread_mutex_lock(&registry_lock);
	for (i = 0; i < registry.count; i++)
		if (registry.items[i]->address->scn == scn) { scn++; i = -1; }
	service->port = port;
	service->address->scn = scn;
	add_item(&registry, obj_copy(service));
	pthread_mutex_unlock(&registry_lock);
	return scn;
}

void Server_Deadvertise(Obj *service)
{
	int i;
	pthread_mutex_lock(&registry_lock);
	for (i = 0; i < registry.count; i++)
		if (registry.items[i]->port == service->port) {
			obj_free(registry.items[i]);
			registry.items[i--] = registry.items[--registry.count];
		}
	pthread_mutex_unlock(&registry_lock);
	service->port = 0;
	service->address->scn = -1;
}

/* The services a device offers: those advertised here, on the device's address. */
Obj *Device_GetServices(Obj *device)
{
	Obj *list = obj_new(), *s; int i;
	pthread_mutex_lock(&registry_lock);
	for (i = 0; i < registry.count; i++) {
		s = obj_copy(registry.items[i]);
		s->address->nap = device->address->nap; s->address->sap = device->address->sap;
		s->remote = device->remote;
		add_item(list, s);
	}
	pthread_mutex_unlock(&registry_lock);
	return list;
}

/* ---- Events ---- */
void Event_Destroy(Obj *e) { obj_free(e); }
Obj *Event_GetSource(Obj *e) { return e->source; }
int Event_GetEventType(Obj *e) { return e->eventType; }
void *Event_GetEventObject(Obj *e) { return e->eventObject; }

/* ---- SDP records and attributes ---- */
Obj *ServiceRecord_Create(void) { return obj_new(); }
void ServiceRecord_Destroy(Obj *r) { obj_free(r); }
Obj *ServiceRecord_GetAttributes(Obj *r) { return obj_copy(r); }
int ServiceRecord_GetData(Obj *r, void *data, int length) { return 0; }

Obj *ServiceRecord_GetAttribute(Obj *r, int id)
{
	int i;
	for (i = 0; i < r->count; i++)
		if (r->items[i]->key == (uint32_t)id) return obj_copy(r->items[i]);
	return NULL;
}

void ServiceRecord_RemoveAttribute(Obj *r, Obj *a)
{
	int i;
	for (i = 0; i < r->count; i++)
		if (r->items[i]->key == a->key) {
			obj_free(r->items[i]);
			memmove(r->items + i, r->items + i + 1, (r->count - i - 1) * sizeof(Obj *));
			r->count--; i--;
		}
}

void ServiceRecord_AddAttribute(Obj *r, Obj *a) { ServiceRecord_RemoveAttribute(r, a); add_item(r, obj_copy(a)); }

Obj *Attribute_Create(int id, Obj *element)
{
	Obj *a = obj_new();
	a->key = (uint32_t)id;
	add_item(a, obj_copy(element));
	return a;
}

void Attribute_Destroy(Obj *a) { obj_free(a); }
uint32_t Attribute_GetKey(Obj *a) { return a->key; }
Obj *Attribute_GetValue(Obj *a) { return a->count ? obj_copy(a->items[0]) : NULL; }

/* ---- SDP data elements ---- */
Obj *DataElement_Create(int type, int length) { Obj *o = obj_new(); o->type = type; o->size = length; return o; }
Obj *DataElement_CreateEmpty(void) { return obj_new(); }
void DataElement_Destroy(Obj *o) { obj_free(o); }
int DataElement_GetSize(Obj *o) { return o->size; }
int DataElement_GetType(Obj *o) { return o->type; }

static int want(Obj *o, int type)
{
	if (o->type == type) return 1;
	set_error(o, ERR_INVALID_SDP_TYPE, "The data element holds another SDP type");
	return 0;
}

static void set_value(Obj *o, int type, int size, uint64_t value)
{
	int i;
	for (i = 0; i < o->count; i++) obj_free(o->items[i]);
	o->count = 0; free(o->text); o->text = NULL;
	o->type = type; o->size = size; o->value = value;
}

int DataElement_GetBooleanValue(Obj *o) { return want(o, T_BOOL) ? (int)o->value : 0; }
int DataElement_SetBooleanValue(Obj *o, int b) { set_value(o, T_BOOL, 1, b != 0); return 1; }
int DataElement_GetInt8(Obj *o) { return want(o, T_INT) ? (int8_t)o->value : 0; }
int DataElement_GetInt16(Obj *o) { return want(o, T_INT) ? (int16_t)o->value : 0; }
int DataElement_GetInt32(Obj *o) { return want(o, T_INT) ? (int32_t)o->value : 0; }
int64_t DataElement_GetInt64(Obj *o) { return want(o, T_INT) ? (int64_t)o->value : 0; }
void DataElement_SetInt8(Obj *o, int v) { set_value(o, T_INT, 1, (uint64_t)(int64_t)(int8_t)v); }
void DataElement_SetInt16(Obj *o, int v) { set_value(o, T_INT, 2, (uint64_t)(int64_t)(int16_t)v); }
void DataElement_SetInt32(Obj *o, int v) { set_value(o, T_INT, 4, (uint64_t)(int64_t)v); }
void DataElement_SetInt64(Obj *o, int64_t v) { set_value(o, T_INT, 8, (uint64_t)v); }
unsigned char DataElement_GetUInt8(Obj *o) { return want(o, T_UINT) ? (unsigned char)o->value : 0; }
uint32_t DataElement_GetUInt16(Obj *o) { return want(o, T_UINT) ? (uint16_t)o->value : 0; }
uint32_t DataElement_GetUInt32(Obj *o) { return want(o, T_UINT) ? (uint32_t)o->value : 0; }
uint64_t DataElement_GetUInt64(Obj *o) { return want(o, T_UINT) ? o->value : 0; }
void DataElement_SetUInt8(Obj *o, unsigned char v) { set_value(o, T_UINT, 1, v); }
void DataElement_SetUInt16(Obj *o, uint32_t v) { set_value(o, T_UINT, 2, (uint16_t)v); }
void DataElement_SetUInt32(Obj *o, uint32_t v) { set_value(o, T_UINT, 4, v); }
void DataElement_SetUInt64(Obj *o, uint64_t v) { set_value(o, T_UINT, 8, v); }
void DataElement_GetGUID(Obj *o, unsigned char *data) { if (want(o, T_UUID)) memcpy(data, o->guid, 16); }
void DataElement_SetGUID(Obj *o, const unsigned char *data) { set_value(o, T_UUID, 16, 0); memcpy(o->guid, data, 16); }

static void set_text(Obj *o, int type, const wchar16 *s)
{
	size_t n = 0;
	while (s && s[n]) n++;
	set_value(o, type, (int)n, 0);
	o->text = wdup(s);
}

void *DataElement_GetStringValue(Obj *o) { return want(o, T_STRING) ? bstr_text(o->text) : NULL; }
void DataElement_SetStringValue(Obj *o, const wchar16 *s) { set_text(o, T_STRING, s); }
void *DataElement_GetURLValue(Obj *o) { return want(o, T_URL) ? bstr_text(o->text) : NULL; }
void DataElement_SetURLValue(Obj *o, const wchar16 *s) { set_text(o, T_URL, s); }

static Obj *get_list(Obj *o, int type)
{
	Obj *l = obj_new(); int i;
	if (want(o, type))
		for (i = 0; i < o->count; i++) add_item(l, obj_copy(o->items[i]));
	return l;
}

static void set_list(Obj *o, int type, Obj *l)
{
	int i;
	set_value(o, type, l ? l->count : 0, 0);
	for (i = 0; l && i < l->count; i++) add_item(o, obj_copy(l->items[i]));
}

Obj *DataElement_GetSequenceValue(Obj *o) { return get_list(o, T_SEQUENCE); }
void DataElement_SetSequenceValue(Obj *o, Obj *l) { set_list(o, T_SEQUENCE, l); }
Obj *DataElement_GetAlternativeValue(Obj *o) { return get_list(o, T_ALTERNATIVE); }
void DataElement_SetAlternativeValue(Obj *o, Obj *l) { set_list(o, T_ALTERNATIVE, l); }

/* ---- Provider: the byte stream of one service connection (a loopback socket) ---- */
Obj *Provider_Create(int fd)
{
	Obj *o = obj_new();
	o->fd = dup(fd);
	if (o->fd < 0) set_error(o, ERR_SOCKET, strerror(errno));
	return o;
}

void Provider_Destroy(Obj *o) { obj_free(o); }

void Provider_Close(Obj *o)
{
	if (o->closed) return;
	o->closed = 1;
	shutdown(o->fd, SHUT_RDWR);   /* wakes a blocked read; the descriptor goes with Provider_Destroy */
}

static int alive(Obj *o)
{
	if (!o->closed) return 1;
	set_error(o, ERR_STREAM_CLOSED, "The service stream is closed");
	return 0;
}

int Provider_StreamRead(Obj *o, unsigned char *buffer, int offset, int length)
{
	ssize_t n;
	o->lastRead = 0;
	if (!alive(o)) return 0;
	do n = recv(o->fd, buffer + offset, (size_t)length, 0); while (n < 0 && errno == EINTR);
	if (n == 0 && length > 0) set_error(o, o->closed ? ERR_STREAM_CLOSED : ERR_CONNECTION_LOST,
		o->closed ? "The service stream is closed" : "The remote device closed the connection");
	else if (n < 0) set_error(o, ERR_SOCKET, strerror(errno));
	o->lastRead = n > 0 ? (int)n : 0;
	return o->lastRead;
}

/* Blocks until the remote device closes the connection or this end is closed (unread data does not wake it). */
void Provider_WaitHangup(Obj *o)
{
	struct pollfd p;
	p.fd = o->fd; p.events = POLLRDHUP; p.revents = 0;
	while (poll(&p, 1, -1) < 0 && errno == EINTR) ;
}

int Provider_StreamReadByte(Obj *o)
{
	unsigned char b;
	return Provider_StreamRead(o, &b, 0, 1) == 1 ? b : -1;
}

void Provider_StreamWrite(Obj *o, const unsigned char *buffer, int offset, int length)
{
	ssize_t n;
	if (!alive(o)) return;
	while (length > 0) {
		n = send(o->fd, buffer + offset, (size_t)length, MSG_NOSIGNAL);
		if (n < 0 && errno == EINTR) continue;
		if (n <= 0) { set_error(o, ERR_CONNECTION_LOST, strerror(errno)); return; }
		offset += (int)n; length -= (int)n;
	}
}

void Provider_StreamWriteByte(Obj *o, unsigned char b) { Provider_StreamWrite(o, &b, 0, 1); }

int Provider_GetStreamLength(Obj *o)
{
	int n = 0;
	if (alive(o) && ioctl(o->fd, FIONREAD, &n) < 0) set_error(o, ERR_SOCKET, strerror(errno));
	return n;
}

int Provider_GetStreamCanSeek(Obj *o) { return 0; }
int Provider_GetStreamCanRead(Obj *o) { return !o->closed; }
int Provider_GetStreamCanWrite(Obj *o) { return !o->closed; }
void Provider_StreamBeginRead(Obj *o) { alive(o); }
int Provider_StreamEndRead(Obj *o) { return o->lastRead; }
void Provider_StreamBeginWrite(Obj *o) { alive(o); }
void Provider_StreamEndWrite(Obj *o) { }
