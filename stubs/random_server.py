#!/usr/bin/env python3
"""Stand-in for the random-number server that hi_GetRandomBytesFromServer asks, which can't be
had here. Listens on 127.0.0.1 at the port given (0 takes a free one), prints the port it listens
on, and answers each command it receives with random bytes until the client closes.

    python3 stubs/random_server.py PORT
"""
import os
import socketserver
import sys


class Handler(socketserver.BaseRequestHandler):
    def handle(self):
        if self.request.recv(1024):
            try:
                while True:
                    self.request.sendall(os.urandom(4096))
            except OSError:
                pass


socketserver.ThreadingTCPServer.daemon_threads = True
with socketserver.ThreadingTCPServer(("127.0.0.1", int(sys.argv[1])), Handler) as server:
    print(server.server_address[1], flush=True)
    server.serve_forever()
